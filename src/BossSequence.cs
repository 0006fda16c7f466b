/*
 * Groups actions into an ordered set with an endSequenceHp value.
 */
using UnityEngine;

[System.Serializable]
public class BossSequence { 
    [Header("Sequence")]

    public BossAction[] actions;

    public int endSequenceHp;
}
