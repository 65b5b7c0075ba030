/*
 * Moves the player and decides the outcome. FixedUpdate turns axis input into force on the
 * Rigidbody. Trigger contacts with tagged objects change the health and bunny totals shown in UI
 * texts. Dropping below 1 health or catching more than 3 bunnies shows a message and deactivates
 * the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    private Rigidbody rb;
    public float speed;
    public Text HP;
    public Text BunnyText;
    public Text winText;
    public Text loseText;
    private int health;
    int bunnyCount;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        health = 10;
        SetHealth();
        SetBunnyCount();

        winText.text = string.Empty;
        loseText.text = string.Empty;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, moveVertical);

        // Force grows with speed and axis input, so speed 0 leaves the player still.
        rb.AddForce(movement * speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            // Each enemy contact costs one point, so the tenth contact takes health from 10 to 0
            // and causes the loss.
            health--;
            SetHealth();

            if (health < 1)
            {
                loseText.text = "YOU LOST!";
                gameObject.SetActive(false);
                other.gameObject.SetActive(false);
            }
        }

        if (other.gameObject.CompareTag("Bunny"))
        {
            bunnyCount++;
            other.gameObject.SetActive(false);

            SetBunnyCount();

            // The fourth bunny caught, out of the four BunnySpawn creates, wins.
            if (bunnyCount > 3)
            {
                winText.text = "YOU WON!";
                gameObject.SetActive(false);
            }
                
        }
    }

    void SetHealth()
    {
        HP.text = "HP: " + health.ToString();
    }

    void SetBunnyCount()
    {
        BunnyText.text = "Bunnies: " + bunnyCount.ToString();
    }
}
