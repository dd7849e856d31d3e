/*
 * Per-user state of one task card, linked to its static data; initWithData copies the ID and
 * clears the completion count and today's flag.
 */
using UnityEngine;

public class ParentTaskCard {
	public int ID ;
	public ParentTaskCardData taskData ;
	public int completeDays;
	public int insistDays;//连续坚持天数
	
	public bool isCompleteToday;

	public ParentTaskCard(){
		
	}

	public void initWithData(ParentTaskCardData data){
		ID = data.ID;
		taskData = data;
		completeDays = 0;		
		isCompleteToday = false;
	}
}
