/*
 * Keeps a fixed pool of copies of one prop body and sends them across a rectangular area,
 * horizontally or vertically, at random intervals, speeds and scales. Start fills the pool with
 * inactive instances and then starts the Spawn coroutine. Each Spawn run reserves a slot in
 * objCount, waits, activates a free instance at an edge and at once starts the next Spawn run. It
 * then watches its own prop each frame until the prop leaves the area, when it switches the prop
 * off and releases the slot. Several Spawn runs therefore overlap, sharing objPool and objCount.
 */
using UnityEngine;
using System.Collections;

public class BackgroundPropSpawner : MonoBehaviour {

    public Rigidbody2D backgroundProp;
    /// <summary>
    /// Number of instances made in Start and the most props that can be reserved at once; with
    /// zero, Spawn only keeps retrying every five seconds.
    /// </summary>
    public int maxPool = 2;
    public bool randomFirst = true;
    public enum Direction { Horizontal, Vertical, }
    public Direction direction;
    /// <summary>
    /// Above zero, spawning stops once more props than this have finished crossing; zero or less
    /// means no limit.
    /// </summary>
    public int showCount;
    private int showed;
    public GameObject SpawnArea;
    
    public float minTimeBetweenSpawns;
    public float maxTimeBetweenSpawns;
    
    public float minSpeed;
    public float maxSpeed;
    
    public float minScale = 1;
    public float maxScale = 1;
    
    private Rigidbody2D[] objPool;
    /// <summary>
    /// Counts reserved or active props; it is raised before the spawn wait and lowered when a prop
    /// is switched off.
    /// </summary>
    private int objCount;

    private bool first = true;

	// Use this for initialization
	void Start () {
        objPool = new Rigidbody2D[maxPool];
        // Fill the pool with inactive prop instances
        for (int i = 0; i < maxPool; i++)
        {
            objPool[i] = Instantiate(backgroundProp) as Rigidbody2D;
            objPool[i].transform.parent = this.transform;
            objPool[i].gameObject.SetActive(false);
        }

        Random.seed = System.DateTime.Today.Millisecond + Random.Range(0, 100);
        // Started by name so that StopCoroutine("Spawn") can stop it later.
        StartCoroutine("Spawn");
    }

    IEnumerator Spawn()
    {
        if (objCount >= maxPool)// if every pooled prop is in use, wait and try again
        {
            yield return new WaitForSeconds(5.0f);
            // The new run repeats the check while this run ends.
            StartCoroutine("Spawn");
        }
        else
        {
            ++objCount;
            float waitTime = Random.Range(minTimeBetweenSpawns, maxTimeBetweenSpawns);
            if (first && randomFirst)
            {
                first = false;
                // Only the first prop may come sooner than minTimeBetweenSpawns; its wait is
                // anywhere from zero up to the maximum.
                waitTime = Random.Range(0, maxTimeBetweenSpawns);
            }
            yield return new WaitForSeconds(waitTime);

            // Bounds treat the area's position as its lower-left corner and add the collider size;
            // for example, x 2 and width 10 give left 2 and right 12.
            float SpawnPosXLeft = SpawnArea.transform.position.x;
            float SpawnPosXRight = SpawnArea.GetComponent<BoxCollider2D>().size.x + SpawnPosXLeft;
            float SpawnPosYBottom = SpawnArea.transform.position.y;
            float SpawnPosYTop = SpawnArea.GetComponent<BoxCollider2D>().size.y + SpawnPosYBottom;

            if (direction == Direction.Horizontal)
            {
                // Random.Range with ints excludes the upper bound, so this is an even choice
                // between 0 and 1.
                bool facingLeft = Random.Range(0, 2) == 0;
                // A prop moving left enters at the right edge, and a prop moving right enters at
                // the left edge.
                float posX = facingLeft ? SpawnPosXRight : SpawnPosXLeft;
                float posY = Random.Range(SpawnPosYBottom, SpawnPosYTop);
                Vector3 spawnPos = new Vector3(posX, posY, transform.position.z);
                // Takes the first inactive instance, relying on objCount to leave one free.
                Rigidbody2D propInstance = System.Array.Find(objPool, prop => !prop.gameObject.activeSelf);
                propInstance.transform.position = spawnPos;
                propInstance.transform.rotation = Quaternion.identity;
                propInstance.gameObject.SetActive(true);

                float fscale = Random.Range(minScale, maxScale);
                Vector3 scale = new Vector3(fscale, fscale, fscale);
                // Mirrors the sprite for props moving right.
                if (!facingLeft)
                    scale.x *= -1;
                propInstance.transform.localScale = scale;

                float speed = Random.Range(minSpeed, maxSpeed);
                speed *= facingLeft ? -1 : 1;
                propInstance.velocity = new Vector2(speed, 0);
                // The next run starts now, so its wait overlaps this prop's crossing.
                StartCoroutine("Spawn");

                while (propInstance.gameObject.activeInHierarchy)
                {
                    if (facingLeft)
                    {
                        // prop that has gone off the far left of the area
                        if (propInstance.transform.position.x < SpawnPosXLeft - 0.5f)
                        {
                            // Disable prop
                            propInstance.gameObject.SetActive(false);
                            // With the bounds above, a prop is switched off past 1.5 or 12.5; the
                            // loop then ends because the prop is inactive.
                            objCount -= 1;
                        }
                    }
                    // ... or if the prop has gone off the far right of the area...
                    else if (propInstance.transform.position.x > SpawnPosXRight + 0.5f)
                    {
                        // Disable prop
                        propInstance.gameObject.SetActive(false);
                        // Allow another prop
                        objCount -= 1;
                    }

                    // Wait for the next frame
                    yield return null;
                }
            }
            else
            {
                float posY = SpawnPosYBottom;
                // A negative minSpeed is taken as downward movement, so the prop starts at the top
                // edge.
                if (minSpeed < 0)
                {
                    posY = SpawnPosYTop;
                }
                float posX = Random.Range(SpawnPosXLeft, SpawnPosXRight);
                Vector3 spawnPos = new Vector3(posX, posY, transform.position.z);
                Rigidbody2D propInstance = System.Array.Find(objPool, prop => !prop.gameObject.activeSelf);
                propInstance.transform.position = spawnPos;
                propInstance.transform.rotation = Quaternion.identity;
                propInstance.gameObject.SetActive(true);

                float fscale = Random.Range(minScale, maxScale);
                Vector3 scale = new Vector3(fscale, fscale, fscale);
                propInstance.transform.localScale = scale;

                float speed = Random.Range(minSpeed, maxSpeed);
                propInstance.velocity = new Vector2(0, speed);
                StartCoroutine("Spawn");

                while (propInstance.gameObject.activeInHierarchy)
                {
                    // prop that has gone off the top or, falling, the bottom of the area
                    if (propInstance.transform.position.y > SpawnPosYTop + 0.5f || propInstance.transform.position.y < SpawnPosYBottom - 0.5f)
                    {
                        // Disable prop
                        propInstance.gameObject.SetActive(false);
                        // Releasing the slot lets a waiting Spawn run reuse this instance.
                        objCount -= 1;
                    }
                    // Wait for the next frame
                    yield return null;
                }
            }

            // showed counts only props that have left the area, so this check runs after the
            // crossing.
            if (showCount > 0)
            {
                ++showed;
                if(showed > showCount)
                {
                    // Stops every Spawn run started by that name on this component, including the
                    // one already started for the next prop.
                    StopCoroutine("Spawn");
                    yield return null;
                }
            }
        }
    }

}
