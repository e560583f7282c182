/*
 * Carries one shop row: a set number, an accessory number and a bought flag, each an ObscuredInt
 * behind a plain get/set property.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public struct AccessoryShopStruct
{
	private ObscuredInt m_SetNo;

	private ObscuredInt m_AccNo;

	private ObscuredInt m_Buy;

	public ObscuredInt SET_NO
	{
		get
		{
			return m_SetNo;
		}
		set
		{
			m_SetNo = value;
		}
	}

	public ObscuredInt ACC_NO
	{
		get
		{
			return m_AccNo;
		}
		set
		{
			m_AccNo = value;
		}
	}

	public ObscuredInt BUY
	{
		get
		{
			return m_Buy;
		}
		set
		{
			m_Buy = value;
		}
	}
}
