/*
 * Drives one purchasable item in the Depo screen. Awake reads its category from the parent
 * object's name and fills its name, description and price labels. It then finds its buy button
 * from its own object name and adds itself to RootGame.Instance.depoProductsList. Start subscribes
 * to game actions so the buy button's sprites follow platinum, booster and hero state. A click
 * reaching OnProcessUI picks the effect delegate from the clicked button's name and applies its
 * refusal rules; if PlatinumBars covers Price, it deducts Price and runs the effect, which either
 * adds experience or raises a Depo message through RootGame.Instance.Notify.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Класс отвечает за продукт в магазине Depo 
public class DepoProduct : BaseBehaviour
{
    // Методы применения эффектов продуктов
    private delegate void ExecuteProductEffect();

    /// <summary>
    /// Set in Awake by testing the parent's name for "Skills", then "Combat", then "Shop"; the
    /// first match wins, and if none matches the field keeps its default, Skills. Only Shop behaves
    /// differently here: it gets a "$" price with the icon hidden, and its button sprites are never
    /// updated.
    /// </summary>
    public enum EType
    {
        Skills,
        Combat,
        Shop
    }

    private EType mType;
    public EType Type
    {
        get
        {
            return mType;
        }
        set
        {
            mType = value;
        }
    }

    // Период начисления опыта в сутках
    public enum ETimePeriod
    {
        /// <summary>
        /// Each value equals its length in days, which GetExpByPeriod uses directly as a
        /// multiplier.
        /// </summary>
        Day = 1,
        Days7 = 7,
        Days14 = 14
    }


    // Название
    public string Name;

    private Text uiNameTxt;

    [TextArea()]
    public string Description;

    private Text uiDescription;

    // Стоимость
    public float Price;

    private Text uiBuyCostTxt;

    public Button uiBuyBtn;
    /// <summary>
    /// Background image of the buy button, assigned in Awake; SetButtonsTextures swaps its enabled
    /// and disabled sprites.
    /// </summary>
    public Image uiBuyImg;

    // Применение эффекта
    private ExecuteProductEffect Execute;


    #region MonoBehaviour

    public override void Awake()
    {
        base.Awake();

        // Определяем свой продукт по имени объекта
        if (transform.parent.name.Contains("Skills"))
            Type = EType.Skills;
        else if (transform.parent.name.Contains("Combat"))
            Type = EType.Combat;
        else if (transform.parent.name.Contains("Shop"))
            Type = EType.Shop;

        // Название
        uiNameTxt = gameObject.FindInTree<Text>("TXT_Name");
        uiNameTxt.text = Name;

        // Описание
        uiDescription = gameObject.FindInTree<Text>("TXT_Description");
        uiDescription.text = Description;

        // Стоимость 
        uiBuyCostTxt = gameObject.FindInTree<Text>("TXT_BuyCost");
        // Skills and Combat prices are compared against PlatinumBars and shown as a bare number
        // next to the buy icon, while Shop prices get a "$" prefix and the icon is hidden.
        if (Type == EType.Skills || Type == EType.Combat)
            uiBuyCostTxt.text = Price.ToString();
        else if (Type == EType.Shop)
        {
            uiBuyCostTxt.text = "$" + Price;
            gameObject.FindInTree("IMG_BuyIcon").SetActive(false);
        }

        if (name == "EL_HiddenPackage")
            SetHiddenPackageText();

        // Кнопка покупки
        string buyBtnPath = "BTN_" + name.Split(new char[] { '_' })[1] + "Buy";
        // The button name comes from the part of this object's name after its first underscore, so
        // "EL_HiddenPackage" gives "BTN_HiddenPackageBuy"; the object name must therefore contain
        // an underscore.
        uiBuyBtn = gameObject.FindInTree<Button>(buyBtnPath);
        uiBuyImg = uiBuyBtn.gameObject.FindInTree<Image>("IMG_Background");

        // Определяемся, что продукт предполагает при своем применении
        Execute = new ExecuteProductEffect(ExecuteQuickTraining);


        RootGame.Instance.depoProductsList.Add(this);
    }

    public override void Start()
    {
        base.Start();

        // Attached in Start, after Awake has set uiBuyBtn and uiBuyImg, which the handler's redraw
        // needs.
        RootGame.Instance.OnAction += HandleOnAction;

        // Каждый раз перед запуском пересчитываем цены для бустеров обновления
        if (name == "EL_RefreshBoosters")
            CheckBoostersRefreshPrice();

        // Gives the button its initial enabled or disabled sprites before any action message
        // arrives.
        SetButtonsTextures();
    }

    /// <summary>
    /// Re-reading the price every frame keeps Price and its label in step with
    /// BoostersManager.AllBoostersRefreshPrice, so the affordability check and the label both use
    /// the current value.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // Каждый раз перед запуском пересчитываем цены для бустеров обновления
        if (name == "EL_RefreshBoosters")
            CheckBoostersRefreshPrice();
    }

    /// <summary>
    /// Any message that can change affordability or a special-case rule redraws the button;
    /// BossDefeated matters only to the hidden package, whose reward text depends on the current
    /// enemy.
    /// </summary>
    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (
            e.Message == EMessage.CurrencyPlatinumBarsCountChanged ||
            e.Message == EMessage.DepotHeroGoingNutsWorkDone ||
            e.Message == EMessage.BoosterActivated ||
            e.Message == EMessage.BoosterDeactivated ||
            e.Message == EMessage.SkillBuildingStateChanged)
            SetButtonsTextures();
        else if (e.Message == EMessage.BossDefeated && name == "EL_HiddenPackage")
            SetHiddenPackageText();
    }

    private void SetHiddenPackageText()
    {
        // The reward is shown as a whole number through the "0" format of
        // ChangeResourceAmountFormat.
        uiDescription.text = "Receive " + ChangeResourceAmountFormat(RootGame.Instance.Enemy.HiddenPackageGold, "0") + " Gold Bars";
    }

    /// <summary>
    /// Builds a fresh SpriteState, first chosen by affordability and then forced to disabled by the
    /// special cases; because those run afterwards, they override an affordable state. For example,
    /// a reset with zero sages shows disabled even with enough bars. The state reaches the button
    /// only at the end.
    /// </summary>
    private void SetButtonsTextures()
    {
        if (Type == EType.Shop)
            return;

        var spriteState = new SpriteState();

        // Проверяем, хватает ли денег на покупку
        if (RootGame.Instance.PlatinumBars >= Price)
            RootGame.Instance.SetBtnEnableTexture(ref spriteState, uiBuyImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
        else RootGame.Instance.SetBtnDisableTexture(ref spriteState, uiBuyImg, RootGame.Instance.sprSkillBuyDisabled);

        // Особые случаи, когда нельзя купить Сброс
        if (name == "EL_PlatinumReset" && RootGame.Instance.SagesOnResetCount == 0)
            RootGame.Instance.SetBtnDisableTexture(ref spriteState, uiBuyImg, RootGame.Instance.sprSkillBuyDisabled);

        // Особые случаи, когда нельзя купить Нервность
        if (name == "EL_GoingNuts" && RootGame.Instance.Hero.AttackType != Hero.EAttackType.Manual)
            RootGame.Instance.SetBtnDisableTexture(ref spriteState, uiBuyImg, RootGame.Instance.sprSkillBuyDisabled);

        // Особые случаи, когда нельзя покупать обновления бустеров
        if (name == "EL_RefreshBoosters")
        {
            // Если сейчас активен какой-то бустер или не на что покупать
            if (BoostersManager.IsAnyBoosterWorking || BoostersManager.AllBoostersRefreshPrice == 0)
                RootGame.Instance.SetBtnDisableTexture(ref spriteState, uiBuyImg, RootGame.Instance.sprSkillBuyDisabled);
        }

        uiBuyBtn.spriteState = spriteState;
    }

    /// <summary>
    /// Chooses the effect from the clicked object's name and charges for it. The refusal checks
    /// return before platinum is touched: any training with no experience per second, the reset
    /// with zero sages, going nuts without manual attack, and the boosters refresh while a booster
    /// works.
    /// </summary>
    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        // Training grants experience per second over its period, so with none it is refused
        // before the platinum is spent.
        if (go.name.Contains("TrainingBuy") && RootGame.Instance.EPS <= 0)
            return;
        if (go.name == "BTN_QuickTrainingBuy")
            Execute = new ExecuteProductEffect(ExecuteQuickTraining);
        if (go.name == "BTN_FastTrainingBuy")
            Execute = new ExecuteProductEffect(ExecuteFastTraining);
        if (go.name == "BTN_SwiftTrainingBuy")
            Execute = new ExecuteProductEffect(ExecuteSwiftTraining);
        if (go.name == "BTN_SkillsManualBuy")
            Execute = new ExecuteProductEffect(ExecuteSkillsManual);
        if (go.name == "BTN_SkillsDigestBuy")
            Execute = new ExecuteProductEffect(ExecuteSkillsDigest);
        if (go.name == "BTN_X3MultiplierBuy")
            Execute = new ExecuteProductEffect(ExecuteX3Multiplier);
        if (go.name == "BTN_X12MultiplierBuy")
            Execute = new ExecuteProductEffect(ExecuteX12Multiplier);
        if (go.name == "BTN_PlatinumResetBuy")
        {
            if (RootGame.Instance.SagesOnResetCount == 0)
                return;
            Execute = new ExecuteProductEffect(ExecutePlatinumReset);
        }
        if (go.name == "BTN_HiddenPackageBuy")
            Execute = new ExecuteProductEffect(ExecuteHiddenPackage);
        if (go.name == "BTN_HeadshotBuy")
            Execute = new ExecuteProductEffect(ExecuteHeadshot);
        if (go.name == "BTN_GoingNutsBuy")
        {
            if (RootGame.Instance.Hero.AttackType != Hero.EAttackType.Manual)
                return;
            Execute = new ExecuteProductEffect(ExecuteGoingNuts);
            SetButtonsTextures();
        }
        if (go.name == "BTN_RefreshBoostersBuy")
        {
            if (BoostersManager.IsAnyBoosterWorking)
                return;
            Execute = new ExecuteProductEffect(ExecuteRefreshBoosters);
        }
        if (go.name == "BTN_InnerRageBuy")
        {
            Execute = new ExecuteProductEffect(ExecuteInnerRage);
        }

        // Platinum is deducted before the effect runs; with 50 bars and a Price of 20, the balance
        // becomes 30 and then the effect fires. With fewer bars than Price nothing happens, not
        // even the click sound.
        if (RootGame.Instance.PlatinumBars >= Price)
        {
            // Уменьшаем кол-во платины
            RootGame.Instance.PlatinumBars -= Price;
            // Применяем эффект
            Execute();

            SetButtonsTextures();

            AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);

            // The analytics event carries the product's display Name, not the object name.
            AnalyticsEvents.Send("depot_item_use", new string[] { "item_name" }, new object[] { Name });
        }
    }

    #endregion

    // Начисление опыта за сутки
    private void ExecuteQuickTraining()
    {
        // With no experience per second, nothing is granted; the caller refuses the purchase then.
        if (RootGame.Instance.EPS > 0)
        {
            var value = GetExpByPeriod(ETimePeriod.Day);

            RootGame.Instance.Exp += value;
        }
    }
    // Начисление опыта за 7 суток
    private void ExecuteFastTraining()
    {
        if (RootGame.Instance.EPS > 0)
        {
            var value = GetExpByPeriod(ETimePeriod.Days7);

            RootGame.Instance.Exp += value;
        }
    }
    // Начисление опыта за 14 суток
    private void ExecuteSwiftTraining()
    {
        if (RootGame.Instance.EPS > 0)
        {
            var value = GetExpByPeriod(ETimePeriod.Days14);

            RootGame.Instance.Exp += value;
        }
    }


    private void ExecuteSkillsManual()
    {
        RootGame.Instance.Notify(EMessage.DepotSkillsManualPurchased, null, null);
    }

    private void ExecuteSkillsDigest()
    {
        RootGame.Instance.Notify(EMessage.DepotSkillsDigestPurchased, null, null);
    }

    private void ExecuteX3Multiplier()
    {
        // The multiplier factor travels as the message's data: 3 here and 12 for the X12 product.
        RootGame.Instance.Notify(EMessage.DepotXMultiplierPurchased, 3f, null);
    }

    private void ExecuteX12Multiplier()
    {
        RootGame.Instance.Notify(EMessage.DepotXMultiplierPurchased, 12f, null);
    }

    /// <summary>
    /// OnProcessUI reaches this only when SagesOnResetCount is not zero.
    /// </summary>
    private void ExecutePlatinumReset()
    {
        RootGame.Instance.Sages.ClaimSagesWithoutReset();
    }
    private void ExecuteHiddenPackage()
    {
        RootGame.Instance.Notify(EMessage.DepotEnemyHiddenPackagePurchased, null, null);
    }
    /// <summary>
    /// Calls CloseBtnHandle after notifying, as the going nuts, boosters refresh and inner rage
    /// effects also do; the other effects do not.
    /// </summary>
    private void ExecuteHeadshot()
    {
        RootGame.Instance.Notify(EMessage.DepotEnemyInstantDeathPurchased, null, null);

        RootGame.Instance.CloseBtnHandle();
    }
    private void ExecuteGoingNuts()
    {
        RootGame.Instance.Notify(EMessage.DepotHeroGoingNutsPurchased, null, null);

        RootGame.Instance.CloseBtnHandle();
    }
    private void ExecuteRefreshBoosters()
    {
        RootGame.Instance.Notify(EMessage.DepotBoostersRefreshPurchased, null, null);

        RootGame.Instance.CloseBtnHandle();
    }
    private void ExecuteInnerRage()
    {
        RootGame.Instance.Notify(EMessage.DepotHeroInnerRagePurchased, null, null);

        RootGame.Instance.CloseBtnHandle();
    }

    /// <summary>
    /// Converts experience per second into a period total: EPS × 86,400 seconds × days. For
    /// example, EPS 2 with Days7 gives 2 × 86,400 × 7 = 1,209,600.
    /// </summary>
    public double GetExpByPeriod(ETimePeriod timePeriod)
    {
        var days = (int)timePeriod;
        return RootGame.Instance.EPS * 60 * 60 * 24 * days;
    }

    /// <summary>
    /// Used only by the boosters refresh product; it shows the price as a bare number, unlike the
    /// "$" form Shop items get in Awake.
    /// </summary>
    private void CheckBoostersRefreshPrice()
    {
        Price = BoostersManager.AllBoostersRefreshPrice;
        uiBuyCostTxt.text = Price.ToString();
    }
}
