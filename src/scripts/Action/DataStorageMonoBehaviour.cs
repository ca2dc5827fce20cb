/*
 * Attaches a DataStorageCShape to a GameObject and forwards every store and read call to it, so
 * values can travel with the object. When an OnDataStoragerDelegater message reaches the object,
 * the registered delegate, if any, is called with this component. The handler can then read the
 * stored values back.
 */
using UnityEngine;

/// <summary>
/// 挂在物体上的数据存储 (同 DataStorageCShape), 结束时以 OnDataStoragerDelegater 消息回调
/// </summary>
public class DataStorageMonoBehaviour : MonoBehaviour
{
	/// <summary>
	/// The handler receives the component itself and reads values through its getters.
	/// </summary>
	public delegate void DataStoragerDelegater(DataStorageMonoBehaviour nData);

	/// <summary>
	/// Each component owns its own storage, so values on one object never mix with another's.
	/// </summary>
	private DataStorageCShape m_Storage = new DataStorageCShape();
	private DataStoragerDelegater m_Delegater = null;

	public void createMessage(object nMessage) { m_Storage.createMessage(nMessage); }
	public void createMessageArray(object[] nMessageArray) { m_Storage.createMessageArray(nMessageArray); }
	public void addMessageList(object nMessage) { m_Storage.addMessageList(nMessage); }
	public object getObject() { return m_Storage.getObject(); }
	public object getObject(int nIndex) { return m_Storage.getObject(nIndex); }
	public object[] getObjectArray() { return m_Storage.getObjectArray(); }
	public object getObjectByIndex(int nIndex) { return m_Storage.getObjectByIndex(nIndex); }
	public int getInt32() { return m_Storage.getInt32(); }
	public float getFloat() { return m_Storage.getFloat(); }
	public Vector3 getVector3() { return m_Storage.getVector3(); }
	public Vector3 getVector3(int nIndex) { return m_Storage.getVector3(nIndex); }
	public Vector3[] getVector3Array() { return m_Storage.getVector3Array(); }

	/// <summary>
	/// Only one delegate is kept; setting a new one replaces the previous one.
	/// </summary>
	public void SetDataStoragerDelegater(DataStoragerDelegater nDelegater)
	{
		m_Delegater = nDelegater;
	}

	public void EmptyDataStoragerDelegater()
	{
		m_Delegater = null;
	}

	/// 由 callWhenFinished 等消息调用
	void OnDataStoragerDelegater(object sender)
	{
		// The message argument is ignored, and nothing happens when no delegate is set.
		if (m_Delegater != null) m_Delegater(this);
	}
}
