/*
 * Makes a bunny flee the player, found once at start by its PlayerMovement component. Each frame
 * it turns toward the player and, while within 11 units, moves backward along that facing. Small
 * nudges then keep it between heights 0 and 3 and push it back inside about -35 to 95 on x and z.
 */
using UnityEngine;

public class BunnyMovement : MonoBehaviour
{
    public Transform Player;
    readonly int moveSpeed = 6;
    readonly int maxDist = 11;
    public readonly int minDist = 2;
    readonly int min = 1;
    readonly int max = 10;

    // Start is called before the first frame update
    void Start()
    {
        Player = FindObjectOfType<PlayerMovement>().transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Player);

        if(Vector3.Distance(transform.position, Player.position) <= maxDist)
        {
            // Moving against the LookAt facing carries the bunny straight away from the player: at
            // 6 units/s and a 0.02 s frame, that is 0.12 units.
            transform.position -= transform.forward * moveSpeed * Time.deltaTime;
            

            if (transform.position.y < 0 )
            {
                Vector3 jump = new Vector3(0, 0.5f, 0);
                transform.position = transform.position + jump;
            }

            if (transform.position.y > 3)
            {
                Vector3 jump = new Vector3(0, 0.5f, 0);
                transform.position = transform.position - jump;
            }

            if(transform.position.x >95 || transform.position.z > 95)
            {
                // With int arguments Random.Range excludes max, so each push is 1 to 9 units on
                // both x and z, even when only one axis crossed 95.
                Vector3 back = new Vector3(Random.Range(min, max), 0, Random.Range(min,max));
                transform.position = transform.position - back;
            }

            if (transform.position.x < -35 || transform.position.z < -35)
            {
                Vector3 back = new Vector3(Random.Range(min, max), 0, Random.Range(min, max));
                transform.position = transform.position + back;
            }
        }
        else
        {
            transform.position = transform.position;
        }
    }
}
