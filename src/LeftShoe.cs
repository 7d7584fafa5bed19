using UnityEngine;

public class LeftShoe : MonoBehaviour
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
            strtPos = new Vector3(Input.mousePosition.x, 0,5);
            strtPos = Camera.main.ScreenToWorldPoint(strtPos);

            // The negated x mirrors the finger, so this shoe moves opposite to RightShoe. Doubling
            // widens its travel.
            transform.position = new Vector3(-strtPos.x * 2, transform.position.y, transform.position.z);
            Vector3 pos = transform.localPosition;
            // min and max bound the local x, and the result is written back as the world position.
            pos.x = Mathf.Clamp(pos.x, min, max);
            transform.position = pos;
        }
    }
    
}
