/*
 * A button that loads its configured level, with or without the load screen, and without an ad.
 */
using UnityEngine;

namespace Assets.Scripts.Com.Scenes
{
	public class LevelChangerButton : AbstractButton
	{
		[SerializeField] private LevelId _levelId;
		[SerializeField] private bool _withDoors;

		protected override void ButtonAction()
		{
			LevelChanger.Instance.StartLoadLevel(_levelId, _withDoors);
		}
	}
}
