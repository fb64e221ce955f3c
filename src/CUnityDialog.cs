/*
 * Implements the dialog attribute interface with Unity UI components. Every call names an entry in
 * m_AllAttr, which CDialogBase.ReadAttr builds, and a class or style string picks what is read or
 * written on that object. Names not in m_AllAttr, and class strings with no case here, are ignored
 * or fall back to the base defaults. Values arrive as object, so vectors and colours come as
 * object[] and are converted element by element with Convert.ToSingle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;


public class CUnityDialog : CDialogBase
{
    public override void SetAttrVal(string attrname, string classname, object val)
    {
        base.SetAttrVal(attrname, classname, val);

        // An unknown attribute name does nothing, and so does a classname that matches no case.
        if (m_AllAttr.ContainsKey(attrname))
        {
            switch (classname)
            {
                case "Text":
                    Text tText = m_AllAttr[attrname].GetComponent<Text>();
                    if (null != tText)
                    {
                        // val is shown through ToString, so numbers display in their default
                        // string form.
                        tText.text = val.ToString();
                    }
                    break;
                case "TextColor":
                    Text tText2 = m_AllAttr[attrname].GetComponent<Text>();
                    if (null != tText2)
                    {
                        // Expects four values from 0 to 255 in r, g, b, a order; e.g. {255, 128,
                        // 0, 255} becomes (1, about 0.502, 0, 1).
                        object[] args = val as object[];
                        float r = Convert.ToSingle(args[0]);
                        float g = Convert.ToSingle(args[1]);
                        float b = Convert.ToSingle(args[2]);
                        float a = Convert.ToSingle(args[3]);

                        Color c = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
                        tText2.color = c;
                    }
                    break;
                case "InputField":
                    InputField tInputField = m_AllAttr[attrname].GetComponent<InputField>();
                    // Unity's bool conversion of a component treats a missing InputField as false.
                    if (tInputField)
                    {
                        tInputField.text = val.ToString();
                    }
                    break;
                case "localPosition":
                    // Expects at least three numbers; rotation and scale below use the same
                    // layout.
                    object[] argsValue = val as object[];
                    float x = Convert.ToSingle(argsValue[0]);
                    float y = Convert.ToSingle(argsValue[1]);
                    float z = Convert.ToSingle(argsValue[2]);
                    m_AllAttr[attrname].transform.localPosition = new Vector3(x, y, z);
                    break;
                case "localRotation":
                    object[] argsValue2 = val as object[];
                    float cx = Convert.ToSingle(argsValue2[0]);
                    float cy = Convert.ToSingle(argsValue2[1]);
                    float cz = Convert.ToSingle(argsValue2[2]);
                    // The three values are Euler angles in degrees.
                    m_AllAttr[attrname].transform.localRotation = Quaternion.Euler(cx, cy, cz);
                    break;
                case "localScale":
                    object[] argsValue3 = val as object[];
                    float tx = Convert.ToSingle(argsValue3[0]);
                    float ty = Convert.ToSingle(argsValue3[1]);
                    float tz = Convert.ToSingle(argsValue3[2]);
                    m_AllAttr[attrname].transform.localScale = new Vector3(tx, ty, tz);
                    break;
                case "image":
                    CImageAsset tImage = m_AllAttr[attrname].GetComponent<CImageAsset>();
                    if (null != tImage)
                    {
                        tImage.UpdateImage(val.ToString());
                    }
                    break;
                case "imagelist":
                    CImageAssetList tImageList = m_AllAttr[attrname].GetComponent<CImageAssetList>();
                    if (null != tImageList)
                    {
                        // The string form of val must parse as an integer index.
                        tImageList.UpdateImage(int.Parse(val.ToString()));
                    }
                    break;
                case "scrollVertical":
                    ScrollRect tScrollRectV = m_AllAttr[attrname].GetComponent<ScrollRect>();
                    if (null != tScrollRectV)
                    {
                        // val must be a boxed bool, because the direct cast rejects other types
                        // such as a number.
                        tScrollRectV.vertical = (bool)val;
                    }
                    break;
                case "scrollHorizontal":
                    ScrollRect tScrollRectH = m_AllAttr[attrname].GetComponent<ScrollRect>();
                    if (null != tScrollRectH)
                    {
                        tScrollRectH.horizontal = (bool)val;
                    }
                    break;
            }
        }
    }

    public override void AddToAttr(string attrname, string classname, CObjectBase target, object val)
    {
        if (!m_AllAttr.ContainsKey(attrname))
        {
            return;
        }
        GameObject tObj = m_AllAttr[attrname];
        // Setting transform.parent keeps the target's world position, so it moves in the hierarchy
        // but not on screen.
        target.transform.parent = tObj.transform;
    }

    public override void DeleteAll()
    {
        if (null != m_AllAttr)
        {
            m_AllAttr.Clear();
        }
        base.DeleteAll();
    }

    public override void DelToAttr(string attrname, string classname, CObjectBase luaobj)
    {
        base.DelToAttr(attrname, classname, luaobj);

        // Detaches only when the attribute exists, and does not check that luaobj is actually
        // under that object.
        if (!m_AllAttr.ContainsKey(attrname))
        {
            return;
        }
        // A null parent moves the object to the scene root.
        luaobj.transform.parent = null;
    }

    public override void ExecutiveStep(string stepname, object val)
    {

    }

    public override Vector3 GetAttrPos(string attrname, string posstyle)
    {
        if (m_AllAttr.ContainsKey(attrname))
        {
            GameObject tObj = m_AllAttr[attrname];
            // Only "local" and "world" are handled; any other style falls through to the base zero
            // vector.
            if (posstyle == "local")
            {
                return m_AllAttr[attrname].transform.localPosition;
            }
            else if (posstyle == "world")
            {
                return m_AllAttr[attrname].transform.position;
            }
        }
        return base.GetAttrPos(attrname, posstyle);
    }

    public override Vector2 GetAttrSize(string attrname, string classname)
    {
        if (m_AllAttr.ContainsKey(attrname))
        {
            if (classname == "Text")
            {
                Text tUiText = m_AllAttr[attrname].GetComponent<Text>();
                // The preferred size is what the Text needs for its current content and settings,
                // not its rect size.
                return new Vector2() { x = tUiText.preferredWidth, y = tUiText.preferredHeight };
            }
        }
        return base.GetAttrSize(attrname, classname);
    }

    public override object GetAttrVal(string attrname, string classname)
    {
        if (m_AllAttr.ContainsKey(attrname))
        {
            // Both branches return the text string; other class names fall back to the base new
            // object.
            if (classname == "InputField")
            {
                InputField tTextInput = m_AllAttr[attrname].GetComponent<InputField>();
                return tTextInput.text;
            }
            else if (classname == "Text")
            {
                Text tTextInput = m_AllAttr[attrname].GetComponent<Text>();
                return tTextInput.text;
            }
        }
        return base.GetAttrVal(attrname, classname);
    }

    public override void SetAttrEnable(string attrname, string classname, bool val)
    {
        base.SetAttrEnable(attrname, classname, val);

        if (m_AllAttr.ContainsKey(attrname))
        {
            switch (classname)
            {
                case "Button":
                    Button tButton = m_AllAttr[attrname].GetComponent<Button>();
                    // Disabling the Button component stops it responding to clicks while the
                    // object stays visible.
                    tButton.enabled = val;
                    break;
            }
        }
    }

    public override void SetAttrPos(string attrname, string posstyle, float x, float y, float z)
    {
        base.SetAttrPos(attrname, posstyle, x, y, z);

        if (m_AllAttr.ContainsKey(attrname))
        {
            if (posstyle == "local")
            {
                m_AllAttr[attrname].transform.localPosition = new Vector3(x, y, z);
            }
            else
            {
                // Any style other than "local", not only "world", sets the world position, unlike
                // GetAttrPos.
                m_AllAttr[attrname].transform.position = new Vector3(x, y, z);
            }
        }
    }


    public override void SetAttrShow(string attrname, bool val)
    {
        base.SetAttrShow(attrname, val);

        if (m_AllAttr.ContainsKey(attrname))
        {
            // Toggles the whole object, so its children are hidden with it.
            m_AllAttr[attrname].SetActive(val);
        }
    }

    public override void SetAttrSize(string attrname, string classname, float x, float y)
    {
        // Only the base no-op runs, so classname and size are not applied.
        base.SetAttrSize(attrname, classname, x, y);
    }

    public override GameObject GetGameObj(string attrname)
    {
        GameObject tObj;
        // TryGetValue avoids throwing on a missing name; the miss returns null, which
        // GetImageAsset checks for.
        if (m_AllAttr.TryGetValue(attrname, out tObj))
        {
            return tObj;
        }
        return null;
    }

    public override CImageAsset GetImageAsset(string objName)
    {
        GameObject tObj = GetGameObj(objName);
        if (tObj != null)
        {
            return tObj.GetComponent<CImageAsset>();
        }
        return null;
    }
}
