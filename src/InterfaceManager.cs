/// <summary>
/// Generic singleton base that, in Awake, activates each direct child holding a FullInterfaceBase
/// and leaves other children as they are.
/// </summary>
public abstract class InterfaceManager<TInstance> : Singleton<TInstance>
    where TInstance : InterfaceManager<TInstance>
{
    protected override void Awake()
    {
        base.Awake();

        //On awake, enables child full interfaces
        foreach (UnityEngine.Transform child_transform in transform)
        {
            FullInterfaceBase full_interface = child_transform.GetComponent<FullInterfaceBase>();

            if (full_interface)
            {
                full_interface.gameObject.SetActive(true);
            }
        }
    }
}
