using UnityEngine;

public class TutorialCtrl : MonoBehaviour
{
    //虫のチュートリアル完了を保存
    public void CompleteInsectTutorial()
    {
        ES2.Save(true, DataKey.DATAKEY_BOOL_COMPLETE_INSECTTUTORIAL);
    }
}
