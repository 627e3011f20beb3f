/*
 * Shows a panel at a given position with the round's win: '+ X$' in one colour when it is above
 * zero, otherwise '0 $' in another colour, negative values included.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPanelFor3DCard : MonoBehaviour {

    public Text m_WinValue;


	// Use this for initialization
	void Start () {
	
	}
	
    public void showWinPanel(Vector2 position, float winValue)
    {
        // Moving it last among its siblings makes it draw on top of them.
        transform.SetAsLastSibling();

        transform.position = position;
        gameObject.SetActive(true);



        if (winValue > 0)
        {
            m_WinValue.color = new Color(0.06666667f, 0.33333334f, 0.13333334f);
            m_WinValue.text = "+ " + winValue.ToString() + "$";
        }
        else
        {
            m_WinValue.color = new Color(0.84313726f, 0.14901961f, 0.16470589f);
            m_WinValue.text = "0 $";
        }

    }


    public void hideWinPanel()
    {
        gameObject.SetActive(false);
    }
}
