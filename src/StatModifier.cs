public enum StatType {
    Health
};

public enum StatModifierType {
    PercentMult,
    PercentMultFinal
};

public class StatModifier {
    public StatType StatName;
    public StatModifierType ModifierType;
    public float Amount;

    public StatModifier(StatType stat, StatModifierType type, float amount){
        StatName = stat;
        ModifierType = type;
        Amount = amount;
    }

    public object Clone(){
        return MemberwiseClone();
    }
}

/// <summary>
/// An item's stat modifier, whose amount grows with the item's level; the item sets it in its scene.
/// </summary>
[System.Serializable]
public class StatModifierByLevel {
    public StatType StatName;
    public StatModifierType ModifierType;
    public float Amount;
    public float AmountPerLevel;

    public StatModifier TransformToStatModifier(int level){
        return new StatModifier(StatName, ModifierType, Amount + AmountPerLevel * level);
    }
}
