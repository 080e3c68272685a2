using UnityEngine;

public class rockcolliding : MonoBehaviour
{
    GameController gc;
    // Start is called before the first frame update
    void Start()
    {

        gc = GameObject.Find("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        

    }
    private void OnCollisionEnter(Collision collision)
    {
        

        // A rock touching Road or plane fails the level and pauses the game.
        if (collision.gameObject.tag == "Road" || collision.gameObject.tag == "plane")
        {
            gc.failed_level();
            Time.timeScale = 0f;
        }
    }
}
