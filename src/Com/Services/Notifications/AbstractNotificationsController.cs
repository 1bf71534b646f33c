/*
 * Generic singleton base that makes each notifications controller supply its own
 * RegisterForNotification step.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Services.Notifications
{
    public abstract class AbstractNotificationsController<T> :
    SingletonMonoBehaviour<T> where T : MonoBehaviour
    {
        #region Abstract Methods
        protected abstract void RegisterForNotification();
        #endregion
    }
}
