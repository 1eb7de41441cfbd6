using UnityEngine;

public class RemoveRenderer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides the mesh but keeps the object. The object must have a MeshRenderer.
        GetComponent<MeshRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
