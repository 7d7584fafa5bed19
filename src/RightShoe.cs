using UnityEngine;

public class RightShoe : MonoBehaviour
{
    Vector3 strtPos;
    public float min;
    public float max; // Start is called before the first frame update
    void Start()
    {
        

    }
    

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(0))
        {
            // The z of 5 is the distance from the camera at which the screen point is projected.
            strtPos = new Vector3(Input.mousePosition.x, 0,5);
            strtPos = Camera.main.ScreenToWorldPoint(strtPos);

            // Same mapping as LeftShoe without negation: x follows the finger, doubled, then
            // clamped.
            transform.position = new Vector3(strtPos.x * 2, transform.position.y, transform.position.z);
            Vector3 pos = transform.localPosition;
            pos.x = Mathf.Clamp(pos.x, min, max);
            transform.position = pos;
        }
    }
    
}
