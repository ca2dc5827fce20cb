/*
 * Wraps a DelayBehaviour component, added to a given GameObject and set up with a duration, a
 * callback and this action. The factory methods can register the action under a name in an
 * ActionManager and can start it at once. manager is set only when that registration succeeds.
 * stopAndForget stops the behaviour and removes the action from that manager.
 */
using UnityEngine;

public class DelayAction : Action
{
    public ActionManager manager = null;
    /// <summary>
    /// Each construction adds another DelayBehaviour to go, so building several on one GameObject
    /// stacks components.
    /// </summary>
    public DelayAction(float duration, GameObject go, DelayBehaviour.Do func)
    {
        delayCall = go.AddComponent<DelayBehaviour>();
        delayCall.create(duration, func, this);
    }

    public void setForget(bool isForget)
    {
        delayCall.isForget = isForget;
    }
    public void setDestroy(bool isDestroy)
    {
        delayCall.isDestroy = isDestroy;
    }
    public void stopAndForget()
    {
		delayCall.stop();
        // manager is null when registration failed, so a duplicate name never removes the other
        // action stored under it.
        if (manager != null)
        {
            manager.removeAction(name);
        }
    }

    public static DelayAction create(float duration , GameObject go , DelayBehaviour.Do func , bool isRun = true )
    {
        DelayAction temp = new DelayAction(duration , go , func);
        if(isRun)
        temp.run();
        return temp ;
    }

    public static DelayAction create(ActionManager manager, string name, float duration, GameObject go, DelayBehaviour.Do func, bool isRun)
    {
        DelayAction temp = new DelayAction(duration, go, func);
        if (manager != null)
        {
            if (manager.create(name, temp))
                temp.manager = manager;
        }
        // The name is set even when registration failed or no manager was given.
        temp.name = name;
        if (isRun)
            temp.run();
        return temp;
    }

    public static DelayAction create(ActionManager manager, string name, float duration, GameObject go, bool isRun)
    {
        // With no callback given, LinkFunc is used.
        DelayAction temp = new DelayAction(duration, go, LinkFunc);
        if (manager != null)
        {
            if (manager.create(name, temp))
                temp.manager = manager;
        }
        temp.name = name;
        if (isRun)
            temp.run();
        return temp;
    }

    /// <summary>
    /// The default callback logs the timeout and then calls d.call().
    /// </summary>
    static void LinkFunc(DelayAction d)
    {
        Debug.Log("delay time over!");
        d.call();
    }
}
