using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies depot upgrades when RootGame reports them.
/// </summary>
public class DepoProductsManager : GameElementsManager
{
    List<DepoProduct> depoProductsList;

    #region [Rubics]   

    public override void Awake()
    {
        base.Awake();

        depoProductsList = RootGame.Instance.depoProductsList;
    }

    
    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
        // The count is published in Start so other code sees the list loaded in Awake.
        RootGame.Instance.DEPO_PRODUCTS_COUNT = depoProductsList.Count;        
    }

    #endregion


    #region [Action Handlers]

    void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.DepotSkillsManualPurchased)
        {
            // Each manual purchase multiplies the divider by 1.21. Two purchases give about 1.464.
            Depo.LearningTimeDivider *= Constants.DepoLearningSpeedTimeDivider;
            RootGame.Instance.Notify(EMessage.DepotLearningTimeDividerChanged, Constants.DepoLearningSpeedTimeDivider);
        }
        else if (e.Message == EMessage.DepotSkillsDigestPurchased)
        {
            // 1.21 to the third power is about 1.772, so the digest equals three manual purchases
            // at once.
            float multiplier3 = Mathf.Pow(Constants.DepoLearningSpeedTimeDivider, 3);	//This way because the condition was to wait 3x of from the BaseManual multiplier time and than only get the Digest
            Depo.LearningTimeDivider *= multiplier3;
            RootGame.Instance.Notify(EMessage.DepotLearningTimeDividerChanged, multiplier3);

        }
        else if (e.Message == EMessage.DepotXMultiplierPurchased)
        {
            // The first purchase replaces the neutral 1, and later ones add. For example, 1 and
            // then 2 gives 2, and a further 3 gives 5.
            if (Depo.ExpProfitMultiplier <= 1)                                       //If the profit multiplier is 1 or less so write the new one
                Depo.ExpProfitMultiplier = (float)e.Data;
            else
                Depo.ExpProfitMultiplier += (float)e.Data;                        //If the profit multiplier is higher than 1 so Add the new one

            RootGame.Instance.Notify(this, EMessage.DepotExpProfitMultiplierChanged);

        }
        
    }


    #endregion
}
