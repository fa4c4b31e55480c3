using UnityEngine;

namespace GameCore
{
    // Tells EndedDelegate the screen position of each touch (or mouse click) that ends.
    public class TouchDispatcher
    {
        public delegate void TouchDelegate(Vector3 position);

        public TouchDelegate EndedDelegate;

        public void Update()
        {
            if (EndedDelegate == null)
                return;

            if (Input.GetMouseButtonUp(0))
            {
                EndedDelegate(Input.mousePosition);
            }
        }
    }
}
