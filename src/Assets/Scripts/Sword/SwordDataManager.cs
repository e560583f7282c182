/*
 * Loads sword stats and upgrade ingredient tables from the "Sword" and "SwordIngredient" XML
 * sources into two lists held by the singleton, and answers lookups by level index. Each list is
 * filled by its getter on first use, so the index lookups need no earlier explicit Set call.
 * Ingredient counts are cut by an accessory ability before being returned. Sprite names, name
 * string keys and display rotations are built from the job code and level.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class SwordDataManager : CSingleton<SwordDataManager> {
	
	/// <summary>
	/// Filled by SetSwordData with one entry per root/sword node in document order, so a list index
	/// is the row's position in the XML.
	/// </summary>
	List <SwordData > m_SwordList = new List <SwordData> ();
	List <SwordIngredient> m_SwordIngredientList = new List < SwordIngredient > () ;
	
	public void SetSwordIngredient(){
		
		XmlDocument doc = CSingleton<XMLParseManager>.Instance.Parse("SwordIngredient");
		XmlNodeList _Node = doc.SelectNodes("root/ingredient");
		
		for(int i=0;i<_Node.Count;i++){
			XmlNode node = _Node[i];
			SwordIngredient temp = new SwordIngredient();
			
			temp.Lv = CSingleton<StringManager>.Instance.StringToInteger(node["lv"].InnerText);
			temp.Dia = CSingleton<StringManager>.Instance.StringToInteger(node["dia"].InnerText);
			
			// number and count are parallel comma-separated lists, where entry j of each describes
			// the same ingredient. This means count needs at least as many entries as number.
			string[] _num = node["number"].InnerText.Split(',');
			string[] _count = node["count"].InnerText.Split(',');
			
			for(int j=0; j< _num.Length; j++){
				temp.Number[j] = CSingleton<StringManager>.Instance.StringToInteger(_num[j]);
				temp.Count[j] = CSingleton<StringManager>.Instance.StringToInteger(_count[j]);
			}
			m_SwordIngredientList.Add(temp);
		}
	}
	
	public void SetSwordData(){
		
		XmlDocument doc = CSingleton<XMLParseManager>.Instance.Parse("Sword");
		XmlNodeList _Node = doc.SelectNodes("root/sword");
		
		for(int i=0; i<_Node.Count; i++){
			XmlNode node = _Node[i];
			SwordData temp;
			temp = new SwordData();
			
			temp.Lv = CSingleton<StringManager>.Instance.StringToFloat(node["lv"].InnerText);
			temp.Power = CSingleton<StringManager>.Instance.StringToFloat(node["power"].InnerText);
			temp.Critical = CSingleton<StringManager>.Instance.StringToFloat(node["critical"].InnerText);
			temp.Set = CSingleton<StringManager>.Instance.StringToFloat(node["set"].InnerText);	
			temp.Rate = CSingleton<StringManager>.Instance.StringToFloat(node["rate"].InnerText);	
			
			m_SwordList.Add(temp);
		}
	}
	
	/// <summary>
	/// Parses only while the list is empty, so if the XML has no sword nodes, each call parses
	/// again.
	/// </summary>
	public List<SwordData> GetSwordList(){
		
		if (m_SwordList.Count <= 0) {
			
			SetSwordData();
		}
		return m_SwordList;
	}
	
	public ObscuredFloat SwordIndex (ObscuredInt idx,string type){
		
		
		// An index equal to the list length is pulled back to the last entry; larger indexes are
		// not changed.
		var TempList = GetSwordList();
		if (TempList.Count == idx){
			
			idx--;
		}
		
		
		if(CSingleton<StringManager>.Instance.Compare(type , "lv")){
			
			return TempList[idx].Lv;
		}
		if(CSingleton<StringManager>.Instance.Compare(type ,"power")){
				// Power and set bonus report 0 for index 0 instead of the first row's value.
				if(idx == 0){				
						return 0.0f;
					}
			
			return TempList[idx].Power;
			
		}
		
		if(CSingleton<StringManager>.Instance.Compare(type ,"cri")){
			
			
			return TempList[idx].Critical;
			
		}
		
		if(CSingleton<StringManager>.Instance.Compare(type , "set")){
			
			if (idx == 0){
				
				return 0.0f;
				
			}
			return TempList[idx].Set;
		}
		
		if(CSingleton<StringManager>.Instance.Compare(type , "rate")){
			
			return TempList[idx].Rate;
		}
		
		// Unrecognized type strings return 0.
		return 0.0f;
		
	}
	
	public List <SwordIngredient> GetIngredientList(){
		
		if (m_SwordIngredientList.Count <= 0) {
			
			SetSwordIngredient();
		}
		return m_SwordIngredientList;
	}
	
	public ObscuredInt IngredientIndex (ObscuredInt idx,string type )
	{
		var TempList = GetIngredientList();
		
		
		// Unlike SwordIndex, any index at or past the end is lowered by one, so only an index
		// exactly one past the end maps to the last entry.
		if(TempList.Count <= idx){
			
			idx -- ;
			
		}
		if(CSingleton<StringManager>.Instance.Compare(type ,"lv")){
			
			return TempList[idx].Lv;	
		}
		if(CSingleton<StringManager>.Instance.Compare(type ,"dia")){
			
			return TempList[idx].Dia;
		}
		
		return 0;
	}
	
	public ObscuredInt GetIngreNumber(ObscuredInt idx , ObscuredInt num){	
		
		var TempList = GetIngredientList();
		
		
		if(TempList.Count <= idx){
			
			idx -- ;
			
		}
		return TempList[idx].Number[num];
	}
	
	public ObscuredInt GetIngreCount(ObscuredString type ,ObscuredInt idx, ObscuredInt cnt){
		
		
		int no = 0 ;
		var TempList = GetIngredientList();
		
		
		if(TempList.Count <= idx){
			
			idx -- ;
			
		}
		
		no = TempList[idx].Count[cnt];
		// The fraction read from ability 33 for this type lowers the needed amount, with the
		// reduction truncated. For example, count 10 with 0.25 gives 10 - trunc(2.5) = 8.
		float MatReduction = CSingleton<AccAbility>.Instance.Get_Ability(type , 33);
		
		no = no - (int)System.Math.Truncate(no * MatReduction);
		
		return no;
	}
	
	public ObscuredString Get_SpriteName(ObscuredString job , ObscuredInt lv){
		
		// Builds names such as job "K" at level 4 → "Klv4".
		string Path = CSingleton<StringManager>.Instance.Concat(job ,"lv",lv.ToString());	
		
		return Path;
	}
	
	public Quaternion Get_SwordEngle(ObscuredString job){
		
		// Jobs K and W tilt 25° about Z, and A is turned -180° about Y and tilted 45°. Any other
		// job returns this default-constructed quaternion unchanged.
		Quaternion Engle = new Quaternion();
		if(CSingleton<StringManager>.Instance.Compare(job ,"K")){
			
			Engle.eulerAngles = new Vector3(0f, 0f, 25f);
		}
		else if (CSingleton<StringManager>.Instance.Compare(job ,"A")){
			
			Engle.eulerAngles = new Vector3(0f, -180f, 45f);
		}
		else if(CSingleton<StringManager>.Instance.Compare(job  , "W")){
			
			Engle.eulerAngles = new Vector3(0f, 0f, 25f);
		}
		
		return Engle;
	}
	
	public ObscuredString GetSwordName(ObscuredString job , ObscuredInt lv){
		
		
		// The key uses the lowercased job and lv+1, e.g. job "K" with lv 3 → "str_k_sword_name_4".
		string text = CSingleton<StringManager>.Instance.Concat("str_", job.ToString().ToLower() ,"_sword_name_",  ((int)lv+1).ToString());
		
		return text;		
	}
}
