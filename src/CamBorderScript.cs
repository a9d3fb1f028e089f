 /*
  * Places up to four border objects along the edges of the main camera's view, once, at startup.
  * Start projects the viewport corners into world space, then moves each assigned border along one
  * axis by its BoxCollider size divided by factor. Borders left unassigned are skipped, and an
  * assigned one needs a BoxCollider.
  */
 using UnityEngine;
 
 public class CamBorderScript : MonoBehaviour {
   public GameObject topBorder;
   public GameObject bottomBorder;
   public GameObject leftBorder;
   public GameObject rightBorder;
   public float factor = 1f;
   
   
   void Start() {
     // The projection depth is the camera's y position times factor, e.g. y 10 and factor 1 gives
     // depth 10.
     var leftEdge = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.transform.position.y * factor)).x;
     var rightEdge = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, Camera.main.transform.position.y * factor)).x;
     var bottomEdge = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.transform.position.y * factor)).y;
     var topEdge = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, Camera.main.transform.position.y * factor)).y;
     
     
     if (leftBorder != null) 
     {
	 	// Left and right borders move inward by their full collider width, e.g. size.x 2 and
	 	// factor 1 puts this one 2 units right of leftEdge. Top and bottom borders move outward by
	 	// half their height.
	 	leftBorder.transform.position = new Vector3(leftEdge + leftBorder.GetComponent<BoxCollider>().size.x / factor, leftBorder.transform.position.y, leftBorder.transform.position.z);
     }
     
     if (rightBorder != null)
     {
     	rightBorder.transform.position = new Vector3(rightEdge - rightBorder.GetComponent<BoxCollider>().size.x *1/ factor, rightBorder.transform.position.y, rightBorder.transform.position.z);
     }
     
     if (bottomBorder != null)
     {
		bottomBorder.transform.position = new Vector3(bottomBorder.transform.position.x, bottomEdge - (bottomBorder.GetComponent<BoxCollider>().size.y*0.5f / factor), bottomBorder.transform.position.z);	 	
     }
     
     if (topBorder != null) 
     {
		topBorder.transform.position = new Vector3(topBorder.transform.position.x, topEdge + (topBorder.GetComponent<BoxCollider>().size.y*0.5f / factor), topBorder.transform.position.z);	 	
     }
     
   }
 }
