/*
 * Added at runtime to drive the activity map. Create stores the chapter id and starts a coroutine
 * that waits 0.2 seconds, clicks the third FairyMenu tab, waits again, clicks the chapter's item
 * if it is present, and then removes itself. If no FairyMapActivity exists, it does nothing and
 * stays attached.
 */
using UnityEngine;
using System.Collections;

public class LoginADUI_OpenActivityPage : MonoBehaviour
{
    int chapter = 101;
    public void Create(int chapter)
    {
        this.chapter = chapter;
        StartCoroutine(OnAutoClickProcess());
    }

    IEnumerator OnAutoClickProcess()
    {
        yield return new WaitForSeconds(0.2f);

        if (FairyMapActivity.getInstance() != null)
        {
            (FairyMapActivity.getInstance().GetComponent<FairyMenu>().tabArray[2] as UIButton).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(0.2f);

            if (FairyMapActivity.getInstance().chapterItemDict.ContainsKey(chapter))     //! chapterID
            {
                FairyMapActivity.getInstance().chapterItemDict[chapter].gameObject.SendMessage("OnClick");
            }

            Destroy(this);
        }
    }
}
