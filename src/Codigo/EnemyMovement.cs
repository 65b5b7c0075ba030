/*
 * Makes an enemy chase the player, found at start: each frame it faces the player and, within 11
 * units, advances at 5 units per second scaled by frame time.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public Transform Player;
    readonly int moveSpeed = 5;
    readonly int maxDist = 11;
    public readonly int minDist = 2;
    private int minBorder = -40;
    private int maxBorder = 100;

    // Start is called before the first frame update
    void Start()
    {
        Player = FindObjectOfType<PlayerMovement>().transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(Player);

        if (Vector3.Distance(transform.position, Player.position) <= maxDist)
        {
            transform.position += transform.forward * moveSpeed * Time.deltaTime;
        }
        else
        {
            transform.position = transform.position;
        }
    }
}
