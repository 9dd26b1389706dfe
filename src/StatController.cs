using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero's stat modifiers.
/// </summary>
public class StatController : MonoBehaviour {
    public List<StatModifier> modifiers = new List<StatModifier>();

    public void AddModifier(StatModifier modifier){
        modifiers.Add(modifier);
    }

    /// <summary>
    /// Removes one modifier equal in stat, type and amount, as callers hand in a clone.
    /// </summary>
    public void RemoveModifier(StatModifier modifier){
        int index = modifiers.FindIndex(m => m.StatName == modifier.StatName && m.ModifierType == modifier.ModifierType && m.Amount == modifier.Amount);
        if(index >= 0){
            modifiers.RemoveAt(index);
        }
    }
}
