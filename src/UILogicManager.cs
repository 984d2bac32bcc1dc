/*
 * A static registry that maps each UI type's enum name to that screen's singleton logic object.
 * The static constructor fills the registry once, on first use of the class, and so it touches
 * every listed Instance. Lookup by enum passes through the same ToString name used as the key. An
 * empty name or an unknown name logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILogicManager
{

	/// <summary>
	/// UILogicBase实列的集合
	/// </summary>
	static private Dictionary<string, UILogicBase> m_uiLogic;
	
	static UILogicManager() {

          // The keys are built with the same ToString call as GetUIName, so a name from GetUIName
          // always matches its entry.
          m_uiLogic = new Dictionary<string, UILogicBase>()
        {
			{ EUILogicType.LoginUI.ToString(), LoginUI.Instance },
			{ EUILogicType.RecordUI.ToString(), RecordUI.Instance },
			{ EUILogicType.MainUI.ToString(), MainUI.Instance },
			{ EUILogicType.BattleEndUI.ToString(), BattleEnd.Instance },
			{ EUILogicType.LoadingUI.ToString(), LoadingUI.Instance },

			{ EUILogicType.GMUI.ToString(), GMUI.Instance },
			{ EUILogicType.MessageBoxUI.ToString(), MessageBoxUI.Instance },
			{ EUILogicType.PopWordUI.ToString(), PopWordUI.Instance },
			{ EUILogicType.ChangeDayEffectUI.ToString(), ChangeDayEffectUI.Instance },
			{ EUILogicType.WaitLoadingUI.ToString(), WaitLoadingUI.Instance },
			{ EUILogicType.GameSetUI.ToString(), GameSetUI.Instance },
			{ EUILogicType.EditUI.ToString(), EditUI.Instance },
        };
	}

	public UILogicManager()
	{
	}

	/// <summary>
	/// 获取UI界面的名称，根据类型
	/// </summary>
	/// <param name="uitype"></param>
	/// <returns></returns>
	public static string GetUIName(EUILogicType uitype)
	{
		return uitype.ToString();
	}

	/// <summary>
	/// 获取UILogicBase实例，根据名称
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public static UILogicBase GetUILogic(string name)
	{
		// A null or empty name is rejected before the dictionary lookup.
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogError("UILogicManager GetUILogic name =null");
			return null;
		}

		if (m_uiLogic.ContainsKey(name))
		{
			return m_uiLogic[name];
		}
		Debug.LogError("UILogicManager GetUILogic notfind" + name);
		return null;
	}

	/// <summary>
	/// 获取UILogicBase对象根据类型
	/// </summary>
	/// <param name="ltype"></param>
	/// <returns></returns>
	public static UILogicBase GetUILogic(EUILogicType ltype)
	{
		// Returns null, with a logged error, for enum values that have no entry in the registry.
		return UILogicManager.GetUILogic(ltype.ToString());
	}
}
