using UnityEngine;

/// <summary>
/// Bools are stored as ints, 1 for true and 0 for false.
/// </summary>
public class PlayerPrefsX
{
	//implement a variable which presents a condition to check initial setup for PlayerPrefs
	public static bool setInitialState=false;
    //custom syntac for setting bool values with PlayerPrefs
	public static void SetBool(string name, bool booleanValue)
   	{
       	PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
   	}
 
   	//get bool values stored as int with PlayerPrefs easily
   	public static bool GetBool(string name)
   	{
       	// Any stored value other than 1, including a missing key read as 0, yields false.
       	return PlayerPrefs.GetInt(name) == 1;
   	}
    
    //set a default value for bool if key does not exist yet
    public static bool GetBool(string name, bool defaultValue)
    {
        // Needed because the one-argument GetBool cannot tell a missing key from a stored false.
        if(PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        
        return defaultValue;
    } 
   
}
