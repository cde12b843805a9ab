using UnityEngine;

public class WBlockSet : MonoBehaviour {
	//Block 스폰에 필요한 Gem
    public int m_nSpendGems;
	//해당 세트의 꼭대기 층 수
	public int m_nFloorNum;
	//세트의 꼭대기의 Block 3개
	public GameObject[] m_objTopBlocks;

	//Block Set의 이름
    public string m_strTitle;
	//한국어 버전
    public string m_strTitle_Kr;
	//영어 버전
    public string m_strTitle_En;

	/// <summary>
	/// Picks the displayed title once per enable from the system language; any language other than
	/// Korean gets the English title.
	/// </summary>
	void OnEnable()
	{
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            m_strTitle = m_strTitle_Kr;
        }
        else
        {
            m_strTitle = m_strTitle_En;
        }
	}	
}
