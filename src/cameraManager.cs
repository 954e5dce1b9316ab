/*
 * Moves the camera each frame from arrow keys and middle-mouse drag, zooms by changing field of
 * view with the scroll wheel, and clamps position to a fixed box. Pan input is summed into one
 * vector, flattened to z=0 and applied in world space before zoom and clamping, so the clamp
 * undoes any overshoot within the same frame; resetPosition restores the starting view.
 */
using System.IO.Compression;
using TMPro;
using UnityEngine;

public class cameraManager : MonoBehaviour
{

    Camera c;



    private int maxView = 90;
    private int minView = 30;
    private float slideSpeed = 20;

    int panSpeed = 5;
    private float dragspeed = 10;
    private float mouseCenter;

    private bool isDragging;
    Vector3 mousePos, oriScreenPos;
    // Start is called before the first frame update
    void Start()
    {
        c = GetComponent<Camera>();
    }

    public void resetPosition()
    {
        // Field of view 90 equals maxView, so a reset starts fully zoomed out.
        c.transform.position = new Vector3(0, 0, -22);
        c.fieldOfView = 90;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pan;


        // Arrow panning is per frame, not scaled by time: each held key adds 5*0.01 = 0.05 units a
        // frame.
        pan = new Vector3(0, 0, 0);
        if (Input.GetKey(KeyCode.UpArrow))
        {
            //Mov up
            pan += transform.up * panSpeed * 0.01f;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            //Mov down
            pan -= transform.up * panSpeed * 0.01f;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            //Mov right
            pan += transform.right * panSpeed * 0.01f;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            //Mov left
            pan -= transform.right * panSpeed * 0.01f;

        }


        if (Input.GetMouseButtonDown(2))
        {
            isDragging = true;
            mousePos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(2))
            isDragging = false;



        if (isDragging)
        {
            // Pixel offset since the last frame, scaled by -0.1, so dragging 50 pixels right moves
            // the camera 5 units left.
            Vector3 offset = Input.mousePosition - mousePos;
            pan += offset * 0.01f * dragspeed * -1;
            mousePos = Input.mousePosition;


        }


        pan.z = 0;
        transform.Translate(pan, Space.World);

        float scrollDirection = Input.GetAxis("Mouse ScrollWheel");


        if (scrollDirection < 0)
        {
            // Each frame with scroll input changes the view by 10*20*0.01 = 2 degrees, held within
            // 30 to 90.
            if (c.fieldOfView <= maxView)
            {
                c.fieldOfView += 10 * slideSpeed * 0.01f;
                if (c.fieldOfView >= maxView)
                    c.fieldOfView = maxView;
            }
        }
        else if (scrollDirection > 0)
        {
            if (c.fieldOfView >= minView)
            {
                c.fieldOfView -= 10 * slideSpeed * 0.01f;
                if (c.fieldOfView <= minView)
                    c.fieldOfView = minView;
            }
        }


        // Position is kept within x ±30 and y ±25 after panning.
        if (transform.position.x > 30)
            transform.position = new Vector3(30, transform.position.y, transform.position.z);

        if (transform.position.x < -30)
            transform.position = new Vector3(-30, transform.position.y, transform.position.z);

        if (transform.position.y > 25)
            transform.position = new Vector3(transform.position.x, 25, transform.position.z);

        if (transform.position.y < -25)
            transform.position = new Vector3(transform.position.x, -25, transform.position.z);
    }
}
