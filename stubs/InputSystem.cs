// A plain stand-in for Unity's Input System (UnityEngine.InputSystem); it is not that package. Only the
// members that src/ calls: an action's bindings and the override that rebinding stores.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public string path;
        public string overridePath;
    }

    public class InputAction
    {
        readonly List<InputBinding> bindingList = new List<InputBinding>();

        public InputAction(string name = null, string binding = null)
        {
            if (binding != null)
                bindingList.Add(new InputBinding { path = binding });
        }

        public IReadOnlyList<InputBinding> bindings => bindingList;

        public void ApplyBindingOverride(int bindingIndex, InputBinding bindingOverride)
        {
            var binding = bindingList[bindingIndex];
            binding.overridePath = bindingOverride.overridePath;
            bindingList[bindingIndex] = binding;
        }
    }

    public class InputActionReference : Object
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action) => new InputActionReference { action = action };
    }
}
