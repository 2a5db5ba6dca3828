/*
 * Replaces the referenced action's first binding with a fixed keyboard path at runtime; the edited
 * binding copy only takes effect once it is applied back at index 0.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class BasicRebinding : MonoBehaviour
{
    public InputActionReference triggerAction;

    public void ChangeBinding()
    {
        InputBinding binding = triggerAction.action.bindings[0];
        binding.overridePath = "<Keyboard>/#(g)";
        triggerAction.action.ApplyBindingOverride(0, binding);
    }
}
