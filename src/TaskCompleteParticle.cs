/*
 * Counts finished tasks; when the count reaches targettaskcount it resets, spawns the balloon
 * particle at once and shows the level-complete dialogue 3 seconds later.
 */
using UnityEngine;

public class TaskCompleteParticle : MonoBehaviour {
	public int targettaskcount;
	public GameObject baloonparticle;

	int taskcount=0;

	public GameObject LevelCompletedilogue;

	public void TaskCompleted()
	{
		taskcount++;
		if(taskcount>=targettaskcount)
		{
			taskcount=0;
			Invoke("showBaloonParticle",0);
			Invoke("showLevelCompleteDilogue",3);

		}else{
		}
		print("task completed count "+taskcount);
	}

	void showBaloonParticle()
	{
		Instantiate(baloonparticle);
	}
	void showLevelCompleteDilogue()
	{
		LevelCompletedilogue.SetActive(true);
	}
	
}
