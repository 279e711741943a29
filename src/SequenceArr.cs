/*
 * Hides every listed object and staggers their PlayAction pop-ins.
 */
using UnityEngine;

using cocos2d;
using System.Collections.Generic;

public class SequenceArr : ActionManager {


	public List<GameObject> SequenceList;

	void Start(){

		for (int i = 0; i < SequenceList.Count; i++) {

			GameObject go = SequenceList[i];

			go.transform.localScale = Vector3.zero;
			// Index 0 gets 0.5 s and index 2 gets 1.5 s, so the objects appear in list order.
			go.SendMessage("PlayAction", (i*0.5f +0.5f));	


		}

	}

	void Update () {
	}




}
