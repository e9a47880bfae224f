/*
 * Keeps the diamond count in PlayerPrefs and notifies listeners whenever it is set.
 */
using System;
using UnityEngine;

public class DiamondsManager : Singleton<DiamondsManager>
{
    private const string DiamondCountPrefsKey = "DiamondCount";

    public int DiamondCount
    {
        // Each read goes to PlayerPrefs and yields 0 when nothing is saved.
        get => PlayerPrefs.GetInt(DiamondCountPrefsKey, 0);
        set
        {
            PlayerPrefs.SetInt(DiamondCountPrefsKey, value);
            diamondCountChanged?.Invoke(value);
        }
    }

    public event Action<int> diamondCountChanged;

    public bool UseDiamonds(int count)
    {
        // Spends only when there are enough: with 5 diamonds, spending 3 leaves 2 and returns
        // true, while spending 6 returns false and changes nothing.
        if (DiamondCount >= count)
        {
            DiamondCount -= count;
            return true;
        }

        return false;
    }
}
