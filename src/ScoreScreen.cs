/*
 * Stores high scores in PlayerPrefs as numbered name and score keys, with saved_amount counting
 * the entries. The score screen uses it to append the final score and to list every saved entry.
 * Submit writes at index saved_amount, then increments it, so entries stay numbered from zero with
 * no gaps. LoadScore builds one Text object per entry under the content object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class HighScore
{
    public string playerName;
    public int highScore;
}

[System.Serializable]
public class SavedInt
{
    public int amount;
}

public class SaveLoad : MonoBehaviour
{
    public HighScore highScore;
    public SavedInt savedInt;
    public static void SaveData(int id, string name, int score)
    {
        PlayerPrefs.SetString("player_name" + id, name);
        PlayerPrefs.SetInt("player_score" + id, score);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing score key reads as 0 through PlayerPrefs' default.
    /// </summary>
    public static HighScore LoadData(int id)
    {
        return new HighScore()
        {
            playerName = PlayerPrefs.GetString("player_name" + id),
            highScore = PlayerPrefs.GetInt("player_score" + id)
        };
    }

    public static void UpdateSavedAmount()
    {
        // A missing key reads as 0, so the first save sets the count to 1.
        PlayerPrefs.SetInt("saved_amount", PlayerPrefs.GetInt("saved_amount") + 1);
        PlayerPrefs.Save();
    }

    public static int GetSavedAmount()
    {
        return PlayerPrefs.GetInt("saved_amount", 0);
    }
}

public class ScoreScreen : MonoBehaviour
{
    public Button playAgain;
    public Button exit;
    public Button submit;
    public InputField playerName;
    public GameObject content;

    // Start is called before the first frame update
    void Start()
    {
        playAgain.onClick.AddListener(PlayAgain);
        exit.onClick.AddListener(Exit);
        submit.onClick.AddListener(Submit);
    }

    void PlayAgain()
    {
        // Scene indexes refer to the build settings: 1 restarts the game and 0 goes to the first
        // scene.
        SceneManager.LoadScene(1);
    }

    void Exit()
    {
        SceneManager.LoadScene(0);
    }

    void Submit()
    {
        int convertedScore = 0;
        // The score is read back from the final score text. If parsing fails, it stays 0.
        int.TryParse(Camera.main.GetComponent<PlayerController>().finalScore.text, out convertedScore);
        SaveLoad.SaveData(SaveLoad.GetSavedAmount(), playerName.text, convertedScore);
        SaveLoad.UpdateSavedAmount();
    }


    public void LoadScore()
    {
        print(SaveLoad.GetSavedAmount());
        // Goes through indexes 0 to saved_amount minus 1, the same indexes Submit has written.
        for (int i = 0; i < SaveLoad.GetSavedAmount(); i++)
        {
            GameObject txt = new GameObject();
            txt.AddComponent<Text>().text = (SaveLoad.LoadData(i).playerName) + ": " + (SaveLoad.LoadData(i).highScore);
            txt.transform.SetParent(content.transform);
            print((SaveLoad.LoadData(i).playerName) + ": " + (SaveLoad.LoadData(i).highScore));
        }
    }
}
