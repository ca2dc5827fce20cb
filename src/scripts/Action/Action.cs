/*
 * Action groups a tweener and a delayed call that run, pause and stop together, and holds a
 * finished callback that fires once. DelayBehaviour is a component that waits a given time on a
 * coroutine and calls a callback with its DelayAction. It can then remove that action from its
 * manager and destroy itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Action : DataStorageCShape
{
	public delegate void ActionFinished(Action action);
	
	public string name;
    public UITweener t;
    public DelayBehaviour delayCall;
    protected Transform tran;
    protected float speed;
    protected float duration;
		
	// private
	private string tag;
	protected ActionFinished actionFinished;
	
	public float getDuration()
	{
		return duration;
	}
	
	public void setTag(string tag)
	{
		this.tag = tag;
	}
	
	public string getTag()
	{
		return tag;
	}
	
	public ActionFinished getActionFinished ()
	{
		return actionFinished;
	}
	
	// Action會繼承這兩個function，讓主程式關閉Action
	public virtual void run()
    {
        if (t != null) t.enabled = true;
        if (delayCall != null) delayCall.run();
    }
    /// <summary>
    /// The tweener is reset after it is disabled, so a later run starts from the beginning; pause
    /// leaves it where it is.
    /// </summary>
    public virtual void stop()
    {
        if (t != null)
        {
            t.enabled = false;
            t.Reset();
        }
        if (delayCall != null) delayCall.stop();
    }
    public void pause()
    {
        if (t != null) t.enabled = false;

    }
    public void resume()
    {
        if (t != null) t.enabled = true;

    }
    public void end()
    {
        if (t != null) t.enabled = false;
    }
	
	public void setActionFinished(ActionFinished fuc)
	{
		actionFinished = fuc;
	}
	
	/// <summary>
	/// The callback is cleared after it is invoked, so the finished notification fires at most once
	/// per setActionFinished.
	/// </summary>
	public void call()
	{
		if (this.actionFinished != null)
		{
			this.actionFinished(this);
			actionFinished = null;
		}
	}
}

public class DelayBehaviour : DataStorageMonoBehaviour
{
    public delegate void Do(DelayAction d);
    Do _do;
    float duration;
    DelayAction action;
    public bool isDestroy = true;
    public bool isForget = true;

    public DelayBehaviour create(float duration ,Do func, DelayAction action)
    {
        this._do = func;
        this.duration = duration;
        this.action = action;
        return this;
    }
    /// <summary>
    /// Nothing happens while the GameObject is inactive, because Unity cannot start a coroutine
    /// there. A duration of zero or less runs the callback at once.
    /// </summary>
    public void run()
    {
        if (gameObject.activeSelf == true)
        {
			if (duration > 0)
	        {
	            if (this.gameObject.activeSelf == true)
		        StartCoroutine(WaitAndDo(duration));
	        }
	        else {
	            doAction();
	        }
		}
    }
    public void stop()
    {
		StopAllCoroutines();
		if (isDestroy)
        Destroy(this);
    }
    IEnumerator WaitAndDo(float waitTime )
    {
        yield return new WaitForSeconds(waitTime);
        doAction();
    }
    /// <summary>
    /// The callback receives the action before the action is removed from its manager by name and
    /// before the references are nulled.
    /// </summary>
    void doAction()
    {
        this._do(action);
		if (isForget && action.manager != null)
		{
			action.manager.removeAction(action.name);
		}
        if(isDestroy)
        {
            Destroy(this);
            action = null;
            _do = null;
        }
    }
}
