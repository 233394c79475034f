/*
 * Maps a mission id and target value to display text, and checks that mission's progress against
 * live GameManager state. Ids 0 to 5 cover HP percentage, level completion, max combo, score, roll
 * count and completion time. Both methods use the same id numbering. Any other id yields null text
 * and an untouched new ValueMission.
 */
using UnityEngine;

public class MissionInGame : MonoBehaviour {
	public static string GetStringMission(int id, float value, WaveDetails.TypePlay typePlay)
	{
		string mTxt=null;
		switch (id)
		{
			case 0:
				if(typePlay == WaveDetails.TypePlay.normal)
                    mTxt = "Health remain more than " + value + "%";
                else
                    mTxt = "Statue's HP more than " + value + "%";

				break;
			case 1:
				mTxt = "Complete Level";

				break;
			case 2:
                    mTxt = "Reach " +value+" combos";

                break;
            case 3:
                mTxt = "Achieve "+ value + " score";
                break;
			case 4:
				mTxt = "Perform roll "+value+" times";
				break;
			case 5:
				mTxt = "Complete level within " + value + " seconds";
				break;

        }
        return mTxt;
	}

	public static ValueMission CheckMission(int id, float value, WaveDetails.TypePlay typePlay)
	{
		ValueMission valueMission = new ValueMission();
		switch (id)
		{
			case 0:
				if (typePlay == WaveDetails.TypePlay.normal)
				{
					// HP is compared as a fraction. For example, _hp 45 of Hp 60 is 0.75, which
					// meets a value of 70 because 70/100f is 0.7, and count reports 75.
					if((GameManager.Instance.player._hp/GameManager.Instance.player.Hp )>= (value/100f))
                    {
						valueMission.isFinish = true;
                    }
					valueMission.count = (GameManager.Instance.player._hp / GameManager.Instance.player.Hp )*100;
                }
                else 
                {
                    if (GameManager.Instance.objDefControl._hp/GameManager.Instance.objDefControl.Hp >= value / 100f)
                    {
                        valueMission.isFinish = true;
                    }
                    valueMission.count = (GameManager.Instance.objDefControl._hp / GameManager.Instance.objDefControl.Hp) * 100;
                }
				break;
			case 1:
				if(GameManager.Instance.wingame>0)
                    valueMission.isFinish = true;
                valueMission.count = 1;
                break;
			case 2:
                if (GameManager.Instance.maxCombo >= value)
                {
                    valueMission.isFinish = true;
                }
                valueMission.count = GameManager.Instance.maxCombo;
                break;
            case 3:
                if(GameManager.Instance.canvasUi.txtScore.nextScore  >= value)
                {
                    valueMission.isFinish = true;
                }
                valueMission.count = GameManager.Instance.canvasUi.txtScore.nextScore;
                break;
            case 4:
                if (GameManager.Instance.player.scrollMax >= value)
                {
                    valueMission.isFinish = true;
                }
                valueMission.count = GameManager.Instance.player.scrollMax;
                break;
			case 5:
				// timeCount is treated as time left out of 180 seconds, so elapsed time is 180
				// minus it. A timeCount of 60 means 120 seconds used, which finishes a value of
				// 150.
				if (180f - GameManager.Instance.timeCount <= value)
				{
					valueMission.isFinish = true;
				}
				// count truncates timeCount before subtracting, so it can differ from the compared
				// elapsed time by a fraction of a second.
				valueMission.count = 180 - (int)GameManager.Instance.timeCount;
				break;
		}
		return valueMission;
	}
}
