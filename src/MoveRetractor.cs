using UnityEngine;

[System.Serializable]
public class MoveRetractor : MonoBehaviour {

	public UserInterface UserInterface;
	
	public bool IsSecondCleaner;
	
	private int CurrentRestarted;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		
		if(UserInterface.HasRestarted > CurrentRestarted)
		{
			if(IsSecondCleaner == true)
			{
					var MoveSecondCleaner = (UserInterface.TankSize.x/2/3)*10; //Tank outside length/2/3 * 10 (100 = 1 meter) 
					
					var Translate = transform.localPosition;
					Translate.z = MoveSecondCleaner;
					transform.localPosition = Translate;
				
					if(UserInterface.AddAgConfirmed == true && UserInterface.TankVertical == true)
					{
						//HALF Outside length is actually a bit more than the actuall tank size, so times 2/3 *10 for additional nozzle size, for 3d cleaners / times 2 by /2 for 2d cleaners
						var MoveVerticalSecondCleaner = (UserInterface.TankSize.x/2/2)*10; //Tank outside length/2 * 10 (100 = 1 meter) 
						
						var VertTranslate = transform.localPosition;
						VertTranslate.z = MoveVerticalSecondCleaner;
						transform.localPosition = VertTranslate;
					}
			}
			else //Is Second Cleaner = False, so this is cleaner 1
			{
					
				if(UserInterface.AddAgConfirmed == true || UserInterface.ActivateSecondWasher == true)
				{
					//Move the first nozzles in the direction of the chemical addition
					
					//Move to negative z
					var MoveFirstNozzle = -(UserInterface.TankSize.x/2/3)*10; //Tank outside length/2/3 * 10 (100 = 1 meter) 
					
					var Translate = transform.localPosition;
					Translate.z = MoveFirstNozzle;
					transform.localPosition = Translate;
					
					if(UserInterface.AddAgConfirmed == true && UserInterface.TankVertical == true)
					{
						//HALF Outside length is actually a bit more than the actuall tank size, so times 2/3 *10 for additional nozzle size, for 3d cleaners / times 2 by /2 for 2d cleaners
						var MoveVerticalFirstNozzle = -(UserInterface.TankSize.x/2/2)*10; //Tank outside length/2 * 10 (100 = 1 meter) 
						
						var VertTranslate = transform.localPosition;
						VertTranslate.z = MoveVerticalFirstNozzle;
						transform.localPosition = VertTranslate;
					}
				}
				else
				{
					//Set to 0 so position same as tank at all times
					var HorTranslate = transform.localPosition;
					HorTranslate.z = 0;
					transform.localPosition = HorTranslate;
				
				}
				
				if(UserInterface.AddAgConfirmed == true && UserInterface.ActivateSecondWasher == false && UserInterface.TankVertical == false)
				{
					//Set to 0 so position same as tank at all times
					var SecondHorTranslate = transform.localPosition;
					SecondHorTranslate.z = 0;
					transform.localPosition = SecondHorTranslate;
					
				}
				
			}
			
			CurrentRestarted = UserInterface.HasRestarted;
		}
	}
}
