/*
 * On click, turns every role model and every pet model to 180 degrees on Y, then stops
 * JiaoSeAllUI's particles.
 */
using UnityEngine;

public class ExitJiaoShe : MonoBehaviour
{

	void OnClick () 
    {
        int playerNum = ALLGameTables.ReadAllTables.Instance.m_RoleNum;
		for (int i = 0; i < playerNum; i++)
		{
			GameObject go = BasePlayerCircle.Instance.NewPlayers[i];
			go.transform.localRotation = Quaternion.Euler (0f,180f,0f);
		}
		int playerNumPet = ALLGameTables.ReadAllTables.Instance.PetNum;
		for (int j = 0; j < playerNumPet; j++)
		{
            // The pet loop is skipped when no CreatePets instance exists.
            if (CreatePets.Instance != null)
            {
                GameObject go = CreatePets.Instance.NewPlayers[j];
                go.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            }
		}

        JiaoSeAllUI.Instance.StopParticle();

	}
}
