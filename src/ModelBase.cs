using System;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

[Serializable]
public class ModelBase
{
    #region Methods

    public ModelBase() { }

    #region Virtual Methods

    // Override this method to perform initialization procedure depends from parameters
    public virtual void Start()
    {
    }

    // Override this method to perform update actions
    public virtual void Update()
    {
    }
    #endregion
    #endregion
}
