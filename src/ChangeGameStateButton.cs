using UnityEngine;
using UnityEngine.UI;

public class ChangeGameStateButton : BaseBehaviour
{
    public Sprite sprMenuIdle;
    public Sprite sprMenuPressed;

    public Sprite sprExitIdle;
    public Sprite sprExitPressed;

    private Button btn;
    private Image img;
    /// <summary>
    /// SpriteState is a struct. Edits to st do nothing until it is assigned back to
    /// btn.spriteState.
    /// </summary>
    private SpriteState st;

    public override void Awake()
    {
        img = GetComponent<Image>();
        btn = GetComponent<Button>();
        st = new SpriteState();
    }

    /// <summary>
    /// Game shows the menu sprites and any other state shows the exit sprites. Highlighted and
    /// disabled reuse the idle sprite, so only pressing changes the look.
    /// </summary>
    public void Change(EState stateValue)
    {
        if (stateValue == EState.Game)
        {
            img.sprite = sprMenuIdle;
            st.disabledSprite = sprMenuIdle;
            st.highlightedSprite = sprMenuIdle;
            st.pressedSprite = sprMenuPressed;
        }
        else
        {
            img.sprite = sprExitIdle;
            st.disabledSprite = sprExitIdle;
            st.highlightedSprite = sprExitIdle;
            st.pressedSprite = sprExitPressed;
        }
        btn.spriteState = st;
    }
}
