using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelSelect : MonoBehaviour
{
    public Button[] allLevels;
    public static bool call;
    public static string level;

    void Start()
    {

        print(PlayerPrefs.GetInt("level"));

        // Names and labels the first 200 children 1 to 200, and buttonClick reads the selected
        // button's name as the level, so these names carry the level number.
        for (int i = 0; i < 200; i++)
        {
            transform.GetChild(i).name = (i + 1).ToString();
            transform.GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
        }
        

        for (int i = 0; i < allLevels.Length; i++)
        {
            
            // The saved level is 0-based, so a stored 3 enables allLevels[0] to allLevels[3] and
            // disables the rest.
            if (PlayerPrefs.GetInt("level") >= i)
            {
                
                allLevels[i].interactable = true;
            }
            else
            {
                allLevels[i].interactable = false;
            }

        }

    }

    public void back()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void buttonClick()
    {
        // Setting call makes player.Start take the level from this name instead of PlayerPrefs.
        call = true;
        level = EventSystem.current.currentSelectedGameObject.name;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

}
