/*
 * Click handler that asks the server for the big monster introduction.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

namespace Fish
{
	public class BigMonsterButton : MonoBehaviour {

		void Start () {
		}

		public void OnBtnClick(){
            NetSender.RequestMonsterIntro();
		}
	}
}
