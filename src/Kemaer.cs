using UnityEngine;

public class Kemaer : MonoBehaviour
{
    public Transform hedef;
    public GameObject kamera;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Copies the full position each frame, z included.
        kamera.transform.position = hedef.position;
    }
}
