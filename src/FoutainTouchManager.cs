/*
 * Each frame it reads the left mouse button in the Windows editor or the first touch on Android.
 * It turns that screen point into a world point just past the camera's near clip plane and moves
 * this object there with its particle emitter on. With no input the emitter is switched off.
 */
using UnityEngine;

public class FoutainTouchManager : MonoBehaviour
{
    public GameObject m_object;
    public float m_distanceToCameraFactor = 1.1f;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 position = Vector3.zero;
        bool    validTouch = false;
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetMouseButton(0))
        {
            position = Input.mousePosition;
            // The z value is the distance from the camera that ScreenToWorldPoint uses. With a
            // near plane of 0.3 and a factor of 1.1, the point sits at 0.33, just inside the view.
            position.z = m_distanceToCameraFactor * Camera.mainCamera.nearClipPlane;
            validTouch = true;
        }

        if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
        {
            Vector2 touchPosition = Input.touches[0].position;
            position = new Vector3(touchPosition.x, touchPosition.y, m_distanceToCameraFactor * Camera.mainCamera.nearClipPlane);
            validTouch = true;
        }

        if (validTouch)
        {
            //Make fountain emit
            GetComponent<ParticleEmitter>().emit = true;
            transform.position = Camera.mainCamera.ScreenToWorldPoint(position);
        }
        else
        {
            GetComponent<ParticleEmitter>().emit = false;
        }
	}
}
