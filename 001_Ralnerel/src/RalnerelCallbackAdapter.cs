/*
 * Links a callback to a component that implements IRalnerelCallbackEvent. The constructor
 * subscribes the callback, and SetupSystem hands this adapter to the component and starts it.
 * ExcuteSystem fires the callback and does nothing once Disposs has cleared it.
 */
using UnityEngine;

public class RalnerelCallbackAdapter
{
    public delegate void Callback();
    public event Callback OnEventMethod;

    private IRalnerelCallbackEvent targetComponent = null;

    public RalnerelCallbackAdapter(Callback callback)
    {
        OnEventMethod += callback;
    }

    public void SetupSystem(IRalnerelCallbackEvent iRalnerelCallbackEvent)
    {
        this.targetComponent = iRalnerelCallbackEvent;
        // Setup runs before StartCall so the component already holds the adapter when it starts
        // work.
        targetComponent.Setup(this);
        targetComponent.StartCall();
    }

    public void ExcuteSystem()
    {
        if (OnEventMethod != null)
        {
            OnEventMethod();
        }
    }


    public void Disposs()
    {
        OnEventMethod = null;
    }

}
