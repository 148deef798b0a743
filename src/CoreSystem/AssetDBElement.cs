/*
 * Pairs a loaded AssetBundle with a pending-unload mark. Unload releases the bundle only when it
 * is marked or forced.
 */
using UnityEngine;

namespace CoreSystem
{
  public class AssetDBElement
  {
    public AssetBundle bundle;
    public bool unload;
    
    public AssetDBElement()
    {
      bundle = null;
      unload = false;
    }

    public AssetDBElement(AssetBundle bd)
    {
      this.bundle = bd;
      unload = false;
    }

    public void SetLoad()
    {
      unload = false;
    }

    public void SetUnload()
    {
      unload = true;
    }

    public void Unload(bool b=false)
    {
      if (unload || b)
      {
        // Unload(false) releases the bundle while keeping already-loaded assets alive.
        bundle.Unload(false);
        bundle = null;
      }
    }
  }
}
