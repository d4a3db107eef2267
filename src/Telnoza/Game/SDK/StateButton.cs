/*
 * A Button that remembers whether its latest visual state transition was Pressed; any other state,
 * such as highlighted or disabled, clears the flag.
 */
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class StateButton:Button
    {
        private bool isPressed = false;
        public bool IsButtonPressed(){
            return isPressed;
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            if (state == SelectionState.Pressed)
            {
                isPressed = true;
            }
            else
            {
                isPressed = false;
            }
        }
    }
}
