/*
 * Shows a task's name, description and state through child Text objects looked up by name on each
 * access. It also holds the completed flag that TaskManager counts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务格子：名称、描述与完成状态
/// </summary>
public class TaskCell : MonoBehaviour
{
    public bool ActiveState;

    public string CellName
    {
        get { return transform.Find("Name").GetComponent<Text>().text; }
        set { transform.Find("Name").GetComponent<Text>().text = value; }
    }

    public string CellDesc
    {
        get { return transform.Find("Desc").GetComponent<Text>().text; }
        set { transform.Find("Desc").GetComponent<Text>().text = value; }
    }

    /// <summary>
    /// state indexes LanguageManager.task_states: 0 running, 1 finished.
    /// </summary>
    public void SetState(bool active, int state)
    {
        ActiveState = active;
        // The state must be a valid index into task_states. TaskManager passes the saved
        // PlayerPrefs value here unchanged.
        transform.Find("State").GetComponent<Text>().text = LanguageManager.task_states[state];
    }
}
