/*
 * The script counts frames in windows of a little over one second and shows the count of the last
 * finished window, plus one for the frame that closed it.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour
{
    private float timeA;
    public int fps = 0;
    public int lastFPS;
    public UILabel m_FpsLabel;
    // Use this for initialization
    void Start()
    {
        timeA = Time.timeSinceLevelLoad;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad - timeA <= 1)
        {
            fps++;
        }
        else
        {
            // If there are 59 increments inside the window, the frame that crosses the one-second
            // mark makes lastFPS 60.
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }
        m_FpsLabel.text = lastFPS + "";
    }
}
