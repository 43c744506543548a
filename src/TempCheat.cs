/*
 * Grants 100 experience and 100 gold, then calls the game's doubling test.
 */
using UnityEngine;

public class TempCheat : MonoBehaviour
{
    public void DOIT()
    {
        RootGame.Instance.IncreaseExp(100);
        RootGame.Instance.IncreaseGold(100, true);
        RootGame.Instance.TESTDOUBLE();
    }
}
