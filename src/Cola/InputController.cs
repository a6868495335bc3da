using Hundred;
using Zenject;

namespace Cola
{
    /// <summary>
    /// Called each frame by the game screen: a tap this frame goes to the interact manager at the
    /// pointer's world position.
    /// </summary>
    public class InputController
    {
        private readonly InputHelper _input;
        private readonly InteractManager _interact;

        [Inject]
        public InputController(InputHelper input, InteractManager interact)
        {
            _input = input;
            _interact = interact;
        }

        public void Tick()
        {
            if (_input.Click(0))
            {
                _interact.Interact(_input.CursorPosition());
            }
        }
    }
}
