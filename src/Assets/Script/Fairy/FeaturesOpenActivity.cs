/*
 * Builds the feature-unlock prompt. OnCreate stacks one FeatureItem per entry of
 * FeaturePromptContainer's dictionary, centres the column and fades the widgets in. OnReturn is
 * sent by an item; it reports the unlocked feature id to the server and destroys the prompt.
 */
using UnityEngine;

/// <summary>
/// class:FeaturesOpenActivity
/// desc:功能开启的提示界面
/// </summary>
public class FeaturesOpenActivity : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform itemsLayer;
    public float verticalInterval;
    private string ableValue;

    void OnCreate(string ableValue)
    {
        int i = 0;
        this.ableValue = ableValue;
        foreach (var item in FeaturePromptContainer.getInstance().featurePromptDict)
        {
            FeaturePrompt prompt = item.Value;
            // Row i sits verticalInterval * i below the layer origin. The layer is then raised by
            // half the stack height above -75. With 3 rows and interval 80 it sits at y = 5, and
            // rows land at 5, -75 and -155.
            GameObject obj = InstantiateTool.InstantiateByPrefab(itemPrefab, itemsLayer, Vector3.one, Vector3.zero - new Vector3(0, verticalInterval, 0) * i, false);
            obj.GetComponent<FeatureItem>().OnCreate(prompt.desp, prompt.icon, prompt.type, this);
            ++i;
        }
        //使排版靠上
        itemsLayer.transform.localPosition = new Vector3(itemsLayer.transform.localPosition.x,
            -75 + verticalInterval / 2 * (FeaturePromptContainer.getInstance().featurePromptDict.Count - 1),
            itemsLayer.transform.localPosition.z);
        
        // Every widget under this object, rows included, fades from alpha 0 to 1 over 0.3 seconds.
        UIWidget[] uiWidgets = GetComponentsInChildren<UIWidget>();
        for (int j = 0; j < uiWidgets.Length; j++)
        {
            TweenAlpha tweenAlpha = TweenAlpha.Begin(uiWidgets[j].gameObject, 0.3f, 1);
            tweenAlpha.from = 0;
        }
    }

    void OnDestruction()
    {
        Destroy(this.gameObject);
    }

    void OnReturn()
    {
        // ableValue is the string given to OnCreate, appended unchanged as featureId.
        CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=" + ableValue);
        OnDestruction();
    }
}
