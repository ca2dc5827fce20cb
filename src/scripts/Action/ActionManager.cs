/*
 * Keeps named Action objects in a dictionary and forwards run, stop, pause and resume calls to
 * them by name. Unknown names are logged and otherwise ignored, while getAction returns null and
 * isRunning returns false. removeAction takes one entry out, ends it and passes it to Trashcan.
 * clean empties the whole map first, then pauses and ends every action, stops its delayCall, and
 * finally calls Trashcan.trash().
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionManager
{
	private Dictionary<string, Action> actionGroup = new Dictionary<string, Action>();
	
	/// <summary>
	/// A duplicate name returns false and keeps the action already stored; the new one is not
	/// registered.
	/// </summary>
	public bool create(string name, Action a)
	{
		if (actionGroup == null) return false;
		if (!actionGroup.ContainsKey(name))
		{
			actionGroup.Add(name, a);
			return true;
		}
		Debug.Log("Action = " + name + ", already exist!");
		return false;
	}
	
	public void runAction(string name)
	{
		if (actionGroup.ContainsKey(name))
		{
			actionGroup[name].run();
		}
		else
		{
			Debug.LogError("Undefine named of" + name + "for this action group!");
		}
	}
	
	public void stopAction(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
            actionGroup[name].stop();
        }
        else
        {
            Debug.LogError("Undefine named of" + name + "for this action group!");
        }
	}
	
	public void resumeAction(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
            actionGroup[name].resume();
        }
        else
        {
            Debug.Log("Undefine named of" + name + "for this action group!");
        }
	}
	
	public void pauseAction(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
            actionGroup[name].pause();
        }
        else
        {
            Debug.Log("Undefine named of" + name + "for this action group!");
        }
	}
	
	public void removeAction(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
			// The entry leaves the map before end() runs, so the name is already free when the
			// action is ended and trashed.
			Action a = actionGroup[name];
			actionGroup.Remove(name);
            a.end();
            Trashcan.trash(a);
        }
        else
        {
            Debug.Log("Undefine named of" + name + "for this action group!");
        }
	}
	
	public void clean()
	{
		// The values are copied out and the dictionary is cleared before any action is shut down,
		// so the loop below never walks the dictionary while it changes.
		Action[] arr = new Action[actionGroup.Count];
		int i = 0;
		foreach (KeyValuePair<string, Action> pair in actionGroup)
		{
			arr[i] = pair.Value;
			i++;
		}
		actionGroup.Clear();
		for (i = 0; i < arr.Length; i++)
		{
			Action a = arr[i];
			arr[i] = null;
			a.pause();
			a.end();
			// Actions without a delay component have a null delayCall and skip this step.
			if (a.delayCall != null) a.delayCall.stop();
		}
		arr = null;
		Trashcan.trash();
	}
	
	public Action getAction(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
            return actionGroup[name];
        }
        else
        {
            Debug.Log("Undefine named of" + name + "for this action group!");
            return null;
        }
	}
	
	public bool isRunning(string name)
	{
		if (actionGroup.ContainsKey(name))
        {
            // Running status is the enabled flag of the action's t member.
            return actionGroup[name].t.enabled;
        }
        else
        {
            Debug.Log("Undefine named of" + name + "for this action group!");
            return false;
        }
	}
}
