/*
 * Home-scene controller using only the base behaviour; its OnAwake does nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Com.PlatformController
{
    public class HomeScenePlatformController : BasePlatformController
    {
	    protected override void OnAwake()
	    {
		    
	    }
    }
}
