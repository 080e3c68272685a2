using UnityEngine;

/// <summary>
/// The vehicle's health: every hit on anything but the ground costs 1, and at 0 the dead canvas
/// shows and play freezes until a revive or dead_canvas.
/// </summary>
public class Collision_Health : MonoBehaviour
{
    public float player_health = 10f;
    GameController gc;
    void Start()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
    }
    private void OnCollisionEnter(Collision collision)
    {
        //Road and plane are the ground, as rockcolliding names them//
        if (collision.gameObject.tag != "Road" && collision.gameObject.tag != "plane")
        {
            player_health -= 1f;
            if (player_health <= 0f)
            {
                gc.YouRdead.SetActive(true);
                Time.timeScale = 0f;
            }
        }
    }
}
