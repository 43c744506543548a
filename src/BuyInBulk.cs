/*
 * Keeps the bulk-buy multiplier, which cycles One, Ten, Hundred, Max and back to One, and writes
 * each step's label into a text found under RootGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyInBulk {
    public enum EBuyState {
        One = 1,
        Ten = 10,
        Hundred = 100,
        Max = 101
    }

    public EBuyState State { get; private set; }

    private Button uiBuyInBulkBtn;
    private Text uiBuyInBulkValueTxt;

    /// <summary>
    /// The constructor sets State but not the label, so the label shows x1 only after Reset or a
    /// full cycle.
    /// </summary>
    public BuyInBulk() {
        uiBuyInBulkBtn = RootGame.Instance.gameObject.FindInTree<Button>("BTN_BuyInBulk");
        uiBuyInBulkValueTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_BuyInBulkValue");

        State = EBuyState.One;
    }

    public void Reset() {

        State = EBuyState.One;
        uiBuyInBulkValueTxt.text = "x1";
    }

    /// <summary>
    /// Only these four values advance; any other State stays unchanged.
    /// </summary>
    public void SetNextState() {
        if(State == EBuyState.One) {
            State = EBuyState.Ten;
            uiBuyInBulkValueTxt.text = "x10";
        } else if( State == EBuyState.Ten ) {
            State = EBuyState.Hundred;
            uiBuyInBulkValueTxt.text = "x100";
        } else if( State == EBuyState.Hundred ) {
            State = EBuyState.Max;
            uiBuyInBulkValueTxt.text = "Max";
        } else if( State == EBuyState.Max ) {
            State = EBuyState.One;
            uiBuyInBulkValueTxt.text = "x1";
        }
    }
}
