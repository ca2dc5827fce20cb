/*
 * Holds one object, one object array and a growing object list, with getters that convert or cast
 * on read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 数据存储: 一个消息, 一个消息数组, 一个消息列表, 供回调时取回
/// </summary>
public class DataStorageCShape
{
	private object m_Message;
	private object[] m_MessageArray;
	private List<object> m_MessageList = new List<object>();

	public void createMessage(object nMessage)
	{
		m_Message = nMessage;
	}

	public void createMessageArray(object[] nMessageArray)
	{
		m_MessageArray = nMessageArray;
	}

	public void addMessageList(object nMessage)
	{
		m_MessageList.Add(nMessage);
	}

	public object getObject()
	{
		return m_Message;
	}

	public object getObject(int nIndex)
	{
		// There are no bounds or null checks, so a bad index or an unset array throws.
		return m_MessageArray[nIndex];
	}

	public object[] getObjectArray()
	{
		return m_MessageArray;
	}

	public object getObjectByIndex(int nIndex)
	{
		return m_MessageList[nIndex];
	}

	public int getInt32()
	{
		// Convert.ToInt32 accepts numbers and numeric strings, e.g. "12" gives 12. A null message
		// gives 0.
		return Convert.ToInt32(m_Message);
	}

	public float getFloat()
	{
		return Convert.ToSingle(m_Message);
	}

	public Vector3 getVector3()
	{
		// This is an unboxing cast, so the message must be a boxed Vector3 or the call throws.
		return (Vector3)m_Message;
	}

	public Vector3 getVector3(int nIndex)
	{
		return (Vector3)m_MessageArray[nIndex];
	}

	public Vector3[] getVector3Array()
	{
		// Each element is cast into a new array. A null array throws.
		return Array.ConvertAll(m_MessageArray, o => (Vector3)o);
	}
}
