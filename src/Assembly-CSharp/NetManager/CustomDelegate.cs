/*
 * Declares the callback signatures shared across the game under the CustomDelegate namespace. Each
 * one only fixes the argument its callers pass, such as an update step, a guide step, a monster
 * record, a seat index, a byte count or a cell index.
 */
using UnityEngine;

/// <summary>
/// 游戏中通用的委托
/// </summary>
namespace CustomDelegate
{
	/// 网络数据处理完成后的回调
	public delegate void AppDelegate();

	/// 网络请求返回: 解析XML, 解析完毕后由解析函数调用 nAppDelegate
	public delegate void ReqAsyncDelegate(string xml, AppDelegate nAppDelegate = null);

	public delegate void AppArgDelegate(object arg);

	public delegate void AppStepDelegate(CheckResouresUpdate.CheckResouresUpdateStep nStep);

	public delegate void BeginnerGuideStepDelegate(BeginnerGuideDataType.BeginnerGuideStep nStep);

	public delegate void DeadCallFun_Delegate(BattleManager.MonstObjStruct _obj);

	public delegate void LifeCDDelegate(int n_Seat);

	/// 下载进度 (已下载字节, 文件大小)
	public delegate void ProgressDelegate(float nByte, float nFileSize);

	public delegate void ReturnCellIndex(int nIndex);

	public delegate void TipsRetrunDelegate(int nTipsType);
}
