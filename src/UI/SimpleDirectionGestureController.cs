namespace Assets.Scripts.UI
{
    using UnityEngine;

    /// <summary>
    /// Turns a single-finger swipe into one direction call on the SceneController attached to the
    /// same GameObject.
    /// </summary>
    public class SimpleDirectionGestureController : MonoBehaviour
    {
        public IDirectionListener directionListener;

        private Vector2 touchOrigin = -Vector2.one;	//Used to store location of screen touch origin for mobile controls.

        public float minMovement = 150f;

        // Use this for initialization
        void Start()
        {
            // A SceneController component must be on this GameObject.
            directionListener = GetComponent<SceneController>( );
        }

        // Update is called once per frame
        void Update()
        {
            //Check if Input has registered more than zero touches
            if (Input.touchCount > 0)
            {
                //Store the first touch detected.
                Touch myTouch = Input.touches[0];

                //Check if the phase of that touch equals Began
                if (myTouch.phase == TouchPhase.Began)
                {
                    //If so, set touchOrigin to the position of that touch
                    touchOrigin = myTouch.position;
                }

                    //If the touch phase is not Began, and instead is equal to Ended and the x of touchOrigin is greater or equal to zero:
                else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0)
                {
                    //Set touchEnd to equal the position of this touch
                    Vector2 touchEnd = myTouch.position;

                    //Calculate the difference between the beginning and end of the touch on the x axis.
                    float x = touchEnd.x - touchOrigin.x;

                    float y = touchEnd.y - touchOrigin.y;

                    //Set touchOrigin.x to -1 so that our else if statement will evaluate false and not repeat immediately.
                    touchOrigin.x = -1;

                    Vector2 delta = new Vector2(x, y);

                    // A swipe shorter than minMovement pixels is ignored. For example, a 100 by
                    // 100 swipe is about 141 long, so it is dropped at the default of 150.
                    if (delta.magnitude < minMovement)
                    {
                        return;
                    }

                    // The larger axis decides the direction. When |x| equals |y| the swipe counts
                    // as vertical.
                    if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    {
                        if (x > 0)
                        {
                            directionListener.onRight();
                        }
                        else
                        {
                            directionListener.onLeft();
                        }
                    }
                    else
                    {
                        if (y > 0)
                        {
                            directionListener.onUp();
                        }
                        else
                        {
                            directionListener.onDown();
                        }
                    }
                }
            }
        }
    }
}
