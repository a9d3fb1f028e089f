/*
 * Moves this emitter to the first touch, converted to a world point just past the near clip plane.
 * It emits only while that touch lies inside a band that leaves out the top and bottom 15% of the
 * screen.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    public float m_distanceToCameraFactor = 1.1f;

	// Use this for initialization
	void Start ()
    {
        // 15% of screen height for bottom and 15% for top. 
        // 70% of total height allowed for touch
        invisibleRect = new Rect(0, Screen.height * 0.15f, Screen.width, Screen.height - Screen.height * 0.3f);
	}

    private Rect invisibleRect;
    /// <summary>
    /// Shared between detectTouch, which writes it, and Update, which reads it only when
    /// detectTouch returned true.
    /// </summary>
    Vector3 position = Vector3.zero;

	// Update is called once per frame
	void Update ()
    {
        if (detectTouch())
        {
            GetComponent<ParticleEmitter>().emit = true;
            transform.position = Camera.mainCamera.ScreenToWorldPoint(position);
        }
        else
        {
            GetComponent<ParticleEmitter>().emit = false;
        }
	}

    public bool detectTouch()
    {
        if (Input.touchCount > 0)
        {
            Vector2 touchPosition = Input.touches[0].position;
            position = new Vector3(touchPosition.x, touchPosition.y, m_distanceToCameraFactor * Camera.mainCamera.nearClipPlane);
            return isTouchInRect(Input.GetTouch(0).position);
        }

        return false;
    }

    private bool isTouchInRect(Vector2 position)
    {
        // Unity touch y runs upward from the bottom, and the y is flipped here before the check.
        // With a height of 1000, the band covers y from 150 to 850, so a touch at y 900 becomes
        // 100 and falls outside.
        position = new Vector2(position.x, Screen.height - position.y);
        return invisibleRect.Contains(position);
    }
}
