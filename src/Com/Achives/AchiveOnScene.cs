/*
 * On scene load, darkens an achievement's display to a fixed brown if the configured achievement
 * has not yet been received. The tint applies to all child sprites except the one named bg.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


namespace Assets.Scripts.Com.Achives 
{
    public class AchiveOnScene: MonoBehaviour
    {
        [SerializeField] private AchievementId _achievement;
        private AchievementData _achievementData;
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();


        private Color _notRecievedAchiveColor = new Color(0.3867f, 0.2383f, 0.0977f, 1f);

      
        private void Awake()
        {
            _achievementData = AchievementDictionary.GetAchievementData(_achievement);
            // Sprites are collected once in Awake, so children added later are not tinted.
            _sprites = GetComponentsInChildren<tk2dSprite>().Where(a => a.name != "bg").ToList();

            if (!_achievementData.IsReceived.Value)
            {
                _sprites.ForEach(a => a.color = _notRecievedAchiveColor);
            }
        }
    }
}
