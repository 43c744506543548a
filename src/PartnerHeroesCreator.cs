/*
 * Fills partnerHeroesList with the PartnerHero components of the objects tagged "PartnerHero"
 * under RootGame's object, but only while the list is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartnerHeroesCreator : BaseBehaviour, IGameElementCreator
{
  public void Create()
  {
    var go = RootGame.Instance.gameObject;
    var partnerHeroes = go.FindAllInTreeWithTag("PartnerHero");
    
    if (RootGame.Instance.partnerHeroesList.Count == 0)
    {
      foreach (var partnerHeroGo in partnerHeroes)
        RootGame.Instance.partnerHeroesList.Add(partnerHeroGo.GetComponent<PartnerHero>());
    }
  }
}
