/*
 * Fills one info cell with a step label, a position, and an image plus drop text chosen from a
 * comma-separated descriptor string. SetImage reads the first field as a tag: "C" picks the panel
 * image and shows the combination text, and "S" picks the shop image. Any other tag picks a
 * monster image based on the third field and shows the second field as drop text.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MaterialInfoCellManager : MonoBehaviour 
{
	public UILabel m_StepLabel;
	public UILabel m_DropLabel;

	public UI2DSprite m_Image;
	public GameObject m_CombinationTextObj;

	public void SetPosition( Vector2 pos )
	{
		this.gameObject.transform.localPosition = pos;
	}

	public void SetStep( ObscuredInt step )
	{
		m_StepLabel.text = step.ToString();
	}

	public void SetImage( ObscuredString paths )
	{
		// Any tag other than "C" or "S" reads fields 1 and 2, so such strings need at least three
		// fields.
		string[] temp_paths = paths.ToString().Split(',');
		ObscuredInt path_idx = 0;
		ObscuredBool image_type = false;


		Sprite image;

		if( CSingleton<StringManager>.Instance.Compare( temp_paths[0], "C" ) ||
			CSingleton<StringManager>.Instance.Compare( temp_paths[0], "S" ) )
		{
			if( CSingleton<StringManager>.Instance.Compare( temp_paths[0], "C" ) )
			{
				path_idx = 1;
				image = Resources.Load("Image/Book_panel", typeof(Sprite) ) as Sprite;
			}

			else
			{
				path_idx = 2;
				image = Resources.Load("Image/Book_shop", typeof(Sprite) ) as Sprite;
			}
		}

		else
		{
			path_idx = 3;

			// A third field of 0 shows the generic monster image; otherwise the field is a special
			// monster's system number, and the sprite path is built from that monster's NO
			// followed by "a".
			if( CSingleton<StringManager>.Instance.StringToInteger (temp_paths[2]) == 0 )
			{
				image = Resources.Load("Image/Book_monster", typeof(Sprite) ) as Sprite;
			}

			else
			{
				ObscuredInt temp_sys_no = CSingleton<StringManager>.Instance.StringToInteger (temp_paths[2]);
				Monster temp_mon = GameDataManager.GetSpecialMonsterBySysNo( temp_sys_no );

				image = Resources.Load( CSingleton<StringManager>.Instance.Concat( "Image/Monster/special/", temp_mon.NO.ToString(), "a"  ) , typeof(Sprite) ) as Sprite;

			}


			image_type = true;
		}

		m_Image.sprite2D = image;
		m_Image.MakePixelPerfect();
			
		// Scale is set only for "D" with a special monster (0.45) and for "C" (0.9); other cases
		// keep the transform's current scale. For example, "D,x,7" loads special monster 7's
		// sprite, scales it to 0.45 and shows "x" as drop text.
		if( CSingleton<StringManager>.Instance.Compare( temp_paths[0], "D" ) &&
			CSingleton<StringManager>.Instance.StringToInteger( temp_paths[2] ) > 0 )
		{
			m_Image.transform.localScale = new Vector3(0.45f, 0.45f, 0.0f);
		}

		if( CSingleton<StringManager>.Instance.Compare( temp_paths[0], "C" ) )
		{
			m_Image.transform.localScale = new Vector3(0.9f, 0.9f, 0.0f);
		}

		// path_idx is 1 only for the "C" tag.
		m_CombinationTextObj.SetActive( path_idx == 1 ? true : false);
		
		if(image_type == true )
		{
			m_DropLabel.text = temp_paths[1].ToString();
		}

		else
		{
			m_DropLabel.text = string.Empty;	
		}
		
	}
	
}
