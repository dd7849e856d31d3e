/*
 * Loads the start-test questions from the "APP开始测试列表" CSV table into an ordered map keyed by item
 * ID. It shows them five to a page, and after the user marks items as selected it counts
 * selections per problem category to choose a starting category. getInstance builds one shared
 * instance on first use, so the table is read once through it and the items' selected flags stay
 * set while the user moves between pages.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentAppStartTest {

	public DictionaryList<int, ParentAppStartTestItem> itemList;
	public int testResult = 0;//起始问题分类

	private static ParentAppStartTest instance = null;
	public static int PageItemCount = 5;


	//构造
	public ParentAppStartTest()
	{
		itemList = new DictionaryList<int, ParentAppStartTestItem>();
		string[] _result = CsvFileUtil.getDataFromCsv("APP开始测试列表");
		for(int i=0; i<_result.Length;++i)
		{
			ParentAppStartTestItem item = new ParentAppStartTestItem(_result[i]);
			itemList.Add(item.itemID,item);				
		}		
	}

	public static ParentAppStartTest getInstance(){
		if(instance == null){
			instance = new ParentAppStartTest();
		}
		return instance;
	}

	
	//页面的类型0，1，2表示首页，中间页，尾页
	public int getPageType(int pageIndex){
		int type = 0;
		// The last-page check runs first, so when there is only one page, index 0 gets type 2
		// (last page) rather than 0.
		if(pageIndex == pageCount -1)
			type = 2;
		else if(pageIndex == 0)
			type = 0;
		else
			type =1;
		
		return type;
	}
	
	//获得一共页面的个数
	public int pageCount{
		get{
			// Rounds up: 12 items at 5 per page gives 12 / 5 = 2 plus 1 for the remainder, so 3
			// pages; 10 items gives exactly 2; an empty list gives 0.
			if(itemList.Length() % PageItemCount ==0)
			{
				return itemList.Length() / PageItemCount;
			}
			else
			{
				return itemList.Length() / PageItemCount + 1;
			}
		}
	}
	
	public List<ParentAppStartTestItem> getItemListInPage(int pageIndex){
		List<ParentAppStartTestItem> itemListInPage = new List<ParentAppStartTestItem>();
		// Page 2 covers indexes 10 to 14; with 12 items the break stops after indexes 10 and 11,
		// so the last page holds 2 items.
		for(int i = pageIndex * PageItemCount; i<(pageIndex + 1) * PageItemCount;i++ )
		{
			if(i >=itemList.keyList.Count)
			{
				break;
			}
			
			itemListInPage.Add(itemList.getValueByIndex(i));
		}
		
		return itemListInPage;
	}

	//通过算法得到最终的起始分类测试结果
	public int getTestResult()
	{
		DictionaryList<int,int> mSelectedValueCountList = new DictionaryList<int,int>();
		// Every category in ParentHallData's problem list starts at zero, so a category with no
		// selected items is still counted.
		for(int i =0;i<ParentHallData.getInstance().ProblemList.keyList.Count;++i)
		{
			mSelectedValueCountList.Add(ParentHallData.getInstance().ProblemList.keyList[i],0);
		}
		
		for(int i = 0; i<itemList.keyList.Count ; ++i)
		{
			if(itemList.getValueByIndex(i).bSelected == true)
			{
				mSelectedValueCountList.dictionary[itemList.getValueByIndex(i).problemID] = 
					mSelectedValueCountList.dictionary[itemList.getValueByIndex(i).problemID] + 1;
			}
		}
		
		// The first category is the starting best, and the later comparison is strictly greater,
		// so ties keep the earlier category: counts {1:2, 2:3, 3:3} give 2, and all zeros give the
		// first key.
		int maxSelectedValueType = mSelectedValueCountList.keyList[0];
		int maxSelectedValueCount = mSelectedValueCountList.getValue(maxSelectedValueType);
		
		for(int i = 1; i < mSelectedValueCountList.Length();++i)
		{
			int typeTemp = mSelectedValueCountList.keyList[i];
			int countTemp = mSelectedValueCountList.getValue(typeTemp);
			if(countTemp > maxSelectedValueCount)
			{
				maxSelectedValueType = typeTemp;
				maxSelectedValueCount = countTemp;
			}		
		}
		return maxSelectedValueType;
	}

}
