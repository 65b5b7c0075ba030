// Plays Unity's part: the scene, its prefabs, the frames and the arrow keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Engine.Objects and Input.Axes are static, so they are cleared first; every GameTests
    /// instance calls this and would otherwise inherit the previous scene.
    /// </summary>
    public static PlayerMovement LoadScene()
    {
        Engine.Objects.Clear();
        Input.Axes.Clear();
        GameObject player = Add("Player");
        player.AddComponent<Rigidbody>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 10;
        movement.HP = Add().AddComponent<Text>();
        movement.BunnyText = Add().AddComponent<Text>();
        movement.winText = Add().AddComponent<Text>();
        movement.loseText = Add().AddComponent<Text>();

        GameObject camera = Add("MainCamera");
        camera.transform.position = new Vector3(0, 10, -10);
        camera.AddComponent<CameraMovement>().player = player;
        Add().AddComponent<BunnySpawn>();
        Add().AddComponent<EnemySpawning>();

        // Prefabs are made with new GameObject rather than Add, so they stay out of Engine.Objects
        // and get no frames; only copies from Object.Instantiate join the scene.
        Resources.Prefabs["Bunny"] = new GameObject { tag = "Bunny" }.AddComponent<BunnyMovement>().gameObject;
        Resources.Prefabs["Enemy"] = new GameObject { tag = "Enemy" }.AddComponent<EnemyMovement>().gameObject;
        // Each prefab gets a Collider so that its copies can be reported to the player through
        // OnTriggerEnter.
        foreach (GameObject prefab in Resources.Prefabs.Values)
            prefab.AddComponent<Collider>();
        return movement;
    }

    static GameObject Add(string tag = "Untagged")
    {
        GameObject gameObject = new GameObject { tag = tag };
        Engine.Objects.Add(gameObject);
        return gameObject;
    }

    public static void Main()
    {
        PlayerMovement player = LoadScene();
        // The seed line runs one frame with no input before any console line is read, so the first
        // printout already reflects Start.
        string line = "0 0 1";
        do
        {
            string[] move = line.Split();
            if (move.Length != 3 || !float.TryParse(move[0], out float horizontal)
                || !float.TryParse(move[1], out float vertical) || !int.TryParse(move[2], out int frames))
            {
                Console.WriteLine("move: HORIZONTAL VERTICAL FRAMES");
                // In a do-while, continue jumps to the loop condition, so a bad line is skipped
                // and the next one is read.
                continue;
            }
            Input.Axes["Horizontal"] = horizontal;
            Input.Axes["Vertical"] = vertical;
            for (int i = 0; i < frames; i++)
                Engine.Frame(0.02f);
            var bunnies = Engine.Objects.Where(o => o.activeSelf && o.CompareTag("Bunny")).Select(Position);
            Console.WriteLine(string.Join(" | ", Position(player.gameObject), player.HP.text, player.BunnyText.text,
                player.winText.text, player.loseText.text, string.Join(" ", bunnies)));
        }
        while ((line = Console.ReadLine()) != null);
    }

    /// <summary>
    /// Only x and z are printed, and the format 0.# gives at most one decimal: 5.12 prints as 5.1
    /// and 10 as 10.
    /// </summary>
    static string Position(GameObject o) => $"({o.transform.position.x:0.#}, {o.transform.position.z:0.#})";
}
