/*
 * Building base class that adds an Animator reference to CObjectBase.
 */
using UnityEngine;

public class CBuildingAni : CObjectBase
{
    public Animator m_Ani;
}
