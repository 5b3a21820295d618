/*
 * Keeps a stack of opened menu screens: showing one hides the screen below it, and going back
 * hides the top screen and shows the previous one again.
 */
using System.Collections.Generic;


public class MainMenuInterfaceManager : InterfaceManager<MainMenuInterfaceManager>
{
    private readonly Stack<FullInterfaceBase> _interfaceStack = new();

    public void ShowInterface(FullInterfaceBase interface_to_open)
    {
        // An interface already in the stack is ignored, even when it is not on top.
        if (_interfaceStack.Contains(interface_to_open))
        {
            return;
        }

        if (_interfaceStack.TryPeek(out FullInterfaceBase current_interface))
        {
            current_interface.Hide();
        }

        interface_to_open.Show();
        _interfaceStack.Push(interface_to_open);
    }

    public void GoBack()
    {
        // With an empty stack there is nothing to hide, so the call does nothing.
        if (_interfaceStack.Count == 0)
        {
            return;
        }

        _interfaceStack.Pop().Hide();
        if (_interfaceStack.TryPeek(out FullInterfaceBase current_interface))
        {
            current_interface.Show();
        }
    }
}
