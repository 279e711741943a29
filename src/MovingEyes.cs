/*
 * Lets this object follow the pointer within a scaled range while the mouse button is held, and
 * eases it back to its local origin on release. It extends the cocos2d ActionManager and calls
 * UpdateActions each frame, so queued actions such as the return MoveTo keep running. Only in the
 * macOS editor does the drag follow the mouse directly; elsewhere it moves only on frames where
 * the first touch is in the Moved phase.
 */
using UnityEngine;
using cocos2d;

public class MovingEyes : ActionManager {
	private bool isDraging;
	public float maxX = 0f;
	public float maxY = 0f;
	// Update is called once per frame
	void Update () {
		// Runs before the input checks, so an action queued on release starts advancing on the
		// next frame.
		UpdateActions ();
		if (Input.GetMouseButtonDown (0)) {
						isDraging = true;		
				} 

		if (Input.GetMouseButtonUp (0)) {
			isDraging = false;
			// Queues a 0.1 s move back to (0,0,0).
			AddAction(new MoveTo(new Vector3(0f,0f,0f), 0.1f, true));
				} 
		
		if (isDraging){
			// Input.mousePosition has z 0, so the point is taken at the camera plane; z is then
			// set to 0.
			Vector3 touchInWorld =  Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
			touchInWorld.z = 0f;
						Vector3 touchInLocal = transform.InverseTransformPoint (touchInWorld);
						// Example: with maxX 0.3, a pointer 2.25 local units right gives pos_x =
						// 2.25 / 2.25 * 0.3 = 0.3. No clamp is applied, so farther points go past
						// maxX.
						float pos_x = touchInLocal.x / 2.25f * maxX;
						float pos_y = touchInLocal.y / 2.25f * maxY;
				
				
						if (Application.platform == RuntimePlatform.OSXEditor) {
								// Assigning a Vector2 sets local z to 0.
								transform.localPosition = new Vector2 (pos_x, pos_y);
						} else {
								
								// Logs every frame while dragging on any platform other than the
								// macOS editor.
								Debug.Log ("Applicatoin is runing on ios device ........");
								if (Input.touchCount > 0) {
										switch (Input.GetTouch(0).phase) {
										case TouchPhase.Began:
												break;
											
										case TouchPhase.Moved:
												// Only this phase moves the object; the other phases
												// do nothing.
												transform.localPosition = new Vector2 (pos_x, pos_y);
	                                            Debug.Log ("touches moves ******************");
												break;
											
										case TouchPhase.Stationary:
												break;
											
										case TouchPhase.Ended:
												break;
										
										case TouchPhase.Canceled:
												break;
										}
								}	
                         }
		}
	}
}
