/*
 * Both static methods have empty bodies, so any call does nothing.
 */
using UnityEngine;

public class ArchevmentsOnlinexmx : MonoBehaviour {
public static void UnLockArchevments(string ArtchevmentName,int Money)
	{
		
	}
	public static void UnLockArchevmentsIos(string TEST_ACHIEVEMENT_1_ID,int Money){
		
	}
}
