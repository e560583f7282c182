/*
 * Fills one sword crafting slot in the UI with the name, sprite, level label, ingredient icons and
 * have/need counts for a given level index. Setting shows the counts and decides readiness by
 * comparing the ingredient slots the player can cover against the slots actually in use. It stores
 * the result in m_Ready and then notifies Sword. SetIngre sets the level label and ingredient
 * icons separately.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class SwordItem : MonoBehaviour {
	
	
	public UISprite[] m_IngredientImg;
	[SerializeField]
	private UILabel[] Label_cnt = null;
	
	[SerializeField]
	private UISprite m_SwordImg = null;
	[SerializeField]
	private UILabel Label_lv = null;
	[SerializeField]
	private UILabel SwordName = null;
	// Sword의 제작가능 유무를 표현
	[SerializeField]
	private GameObject ImgON = null;

	[SerializeField]
	private ObscuredString Class = string.Empty;
	
	GameObject m_Obj = null;
	public ObscuredInt m_Ready = 0;
	
	
	
	
	
	// 이름 설정
	
	
	void SetName(ObscuredInt lv){
		
		// At max level the name and sprite come from the previous index's entry.
		if(CSingleton<DataManager>.Instance.m_SwordMaxLv == lv){
			
			lv-- ;
			
		}
		
		SwordName.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName(Class , lv+1));
		if(SwordName.width >= 293) {
			int k = 0 ;
			string fullName = SwordName.text;
			// Trims one character per pass and appends "..." until the label is no wider than 293
			// or the whole name is used up.
			while (SwordName.width > 293 && k < fullName.Length) {
				k++;
				SwordName.text = CSingleton<StringManager>.Instance.Concat( fullName.Substring(0, fullName.Length - k), "...");
			}
		}
		m_SwordImg.spriteName = CSingleton<SwordDataManager>.Instance.Get_SpriteName(Class , lv+1);
		m_SwordImg.MakePixelPerfect();
		
		m_SwordImg.transform.localScale = new Vector3(0.75f , 0.75f  , 1f );
		
	}
	// 이미지 , 수량
	public void Setting(ObscuredString type ,ObscuredInt _num)
	{
		
		// b counts covered slots, and c starts at 4 and drops for each slot with nothing held and
		// nothing needed. For example, two used slots that are both covered plus two empty ones
		// give b=2, c=2, so the sword is ready.
		int b = 0;
		int c = 4 ;
		
	
		SetName(_num);
		
		
		for (int i = 0; i < Label_cnt.Length; i++) {
			
			int itemidx = CSingleton<SwordDataManager>.Instance.GetIngreNumber(_num, i);
			int idx = CSingleton<DataManager>.Instance.ExecReturnIdx(itemidx-1);
			int getnum = CSingleton<PlayerData>.Instance.m_Material[idx];
			// 소모재료
			int getnum2 = CSingleton<SwordDataManager>.Instance.GetIngreCount(type, _num, i);
			// text text 셋팅
			Label_cnt[i].text = CSingleton<StringManager>.Instance.Concat("(",
				CSingleton<StringManager>.Instance.AddComma(getnum),
				"/", CSingleton<StringManager>.Instance.AddComma(getnum2) , ")");
			// 색상 변경
			
			b = b+ System.Convert.ToInt32(ColorChanger(Label_cnt[i] , getnum , getnum2));
			// 재료가 없을경우, 항상 라벨을 지워준다
			if(getnum == 0 && getnum2 == 0){
				
				Label_cnt[i].text = string.Empty;
				c = c -1 ;
				
			}
			//최대 레벨도달시..  라벨 삭제
			if(CSingleton<DataManager>.Instance.m_SwordMaxLv == _num){
				
				Label_cnt[i].text = string.Empty;
			}
			
			
			
		}
		NumberCnt(b,c);
	}
	
	// on 이미지 설정.
	void NumberCnt(int _num0 ,int _num1){
		
		
		// Ready only when the covered slots reach the used slots (b >= c).
		if(_num0 < _num1){
			ImgON.SetActive(false);
			m_Ready = 0 ;
		}
		else{
			ImgON.SetActive(true);
			m_Ready = 1;
		}
		
		Sword.Instance.SwordMakeReady();
		
	}
	
	// 수치에 따른 색 반환
	int ColorChanger (UILabel _label ,int _num , int _num2){
		// A slot that needs 0 never counts as covered, which is why empty slots are also taken out
		// of c.
		if(_num >= _num2 && _num2 != 0){
			
			_label.color = new Color(0.5f , 0.98f , 0.27f , 1f);
			return 1;
		}
		else{
			
			_label.color = new Color(0.9f , 0.59f , 0.1f , 1f);
			return 0;
		}
	}
	
	public void SetIngre(ObscuredString type, ObscuredInt _num){
	
		
		int num_Ing = 0;
		
		// The displayed level is index+2. When the index equals the max level, the label shows
		// max+1 and the ingredient icons are hidden.
		num_Ing = _num+2;
		// 레벨 설정
		if(num_Ing ==CSingleton<DataManager>.Instance.m_SwordMaxLv+ 2)
		{
			Label_lv.text = CSingleton<StringManager>.Instance.Concat("LV.",(CSingleton<DataManager>.Instance.m_SwordMaxLv+1).ToString());
			
			for (int i = 0; i < m_IngredientImg.Length; i++) {
				m_IngredientImg[i].gameObject.SetActive(false);
			}
		}
		else{
		Label_lv.text = CSingleton<StringManager>.Instance.Concat("LV.",(num_Ing).ToString());
		
		for (int i = 0; i < m_IngredientImg.Length; i++) {
			
				int idx = CSingleton<SwordDataManager>.Instance.GetIngreNumber(_num, i);
				var temp = GameDataManager.GetMaterialBySysNo(idx);
				
				
				m_IngredientImg[i].spriteName = temp.IMAGE;
				// Icons whose material has an empty image name are hidden.
				m_IngredientImg[i].gameObject.SetActive(CSingleton<StringManager>.Instance.Compare(m_IngredientImg[i].spriteName , string.Empty) ? false: true);
				m_IngredientImg[i].MakePixelPerfect();
				m_IngredientImg[i].transform.localScale = new Vector3(0.3f , 0.3f , 1f);
			
		}
		}
		
	}
	
}
