/*
 * Key-binding UI entry: in binding mode, a click asks cInput to rebind entry n with second
 * argument 1, and Update rewrites the label only when its text differs; with ResetClick set, a
 * click resets all inputs.
 */
using UnityEngine;

public class NguiSelectKey : MonoBehaviour {

    public bool ResetClick;
    public int n;

    UILabel Label;

    void OnClick()
    {
        if (!ResetClick)
        {
            cInput.ChangeKey(n, 1);
        }
        else
        {
            cInput.ResetInputs();
        }
    }
    void Start()
    {
        if(!ResetClick)
            Label = GetComponent<UILabel>();
    }
    void Update()
    {
        if (!ResetClick)
        {
            if (Label.text != cInput.GetText(n, 1))
            {
                Label.text = cInput.GetText(n, 1);
            }
        }
    }
}
