/*
 * Button that completes at once on click and runs its callback with no animation.
 */
namespace Widgets
{
    public class PushButton : Button
    {
        protected override void Click()
        {
            OnComplete();
        }
    }
}
