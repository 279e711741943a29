using UnityEngine;
/// <summary>
/// Moves the hat sideways with the pointer, clamped so it stays fully on screen.
/// </summary>
public class HatController : MonoBehaviour {
    //Releated to screen boundary
    private float maxWidth;
    public Camera cam;

    void Start()
    { 
        if (cam == null)
            cam = Camera.main;
        Vector3 upperCorner = new Vector3( Screen.width, Screen.height, 0.0f );
        var targetWidth = cam.ScreenToWorldPoint( upperCorner );
        maxWidth = targetWidth.x;
        var hatWidth = GetComponent<Renderer>().bounds.extents.x;

        // Subtracts the full half-width so the hat's edge, not its centre, stops at the screen
        // edge.
        maxWidth = targetWidth.x - hatWidth;

    }
    void Update()
        
    {
        //Use mouse position to go left right
        var mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

        // The first MovePosition in a frame is replaced by the clamped one below.
        Vector3 newPos1 = new Vector3(mousePos.x, 0, 0);
        GetComponent<Rigidbody2D>().MovePosition(newPos1);

        //Clamping the hat to see
        //Clamp (float value, float min,float max)
        float clampedValue = Mathf.Clamp(newPos1.x, -maxWidth, maxWidth);
        // The Y value is fixed, so the hat only ever moves horizontally.
        newPos1 = new Vector3(clampedValue, -2.426f, newPos1.z);
        GetComponent<Rigidbody2D>().MovePosition(newPos1);
        }
}
