using UnityEngine;

public class PlatformMove : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves toward −z at speed units per second until the game ends.
        if (!GameManager.instance.GameEnd)
        {
            transform.Translate(Vector3.forward * -1 * Time.deltaTime * speed);
        }
    }
}
