/*
 * Builds a dialogue tree from CSV lines, each parsed into a node keyed by its ID, and keeps a
 * cursor on the current node along with its resolved child nodes. Node 1 is the root;
 * setCurrentNode moves the cursor and recomputes the children.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentTalkTree {

	public DictionaryList<int, ParentTreeNode> nodelist; //树上的所有节点列表  
	public ParentTreeNode currentNode;// 当前节点
	public ParentTreeNode rootNode;//根节点
	public List<ParentTreeNode> currentNodeChildList;


	public ParentTalkTree()
	{
	}



	//初始化一颗树
	public void initTree(string[] dataStr)
	{
		nodelist = new DictionaryList<int, ParentTreeNode>();
		foreach(string _str in dataStr)
		{
			ParentTreeNode _node = new ParentTreeNode();
			_node.initNodeWithStr(_str);
			nodelist.Add(_node.nodeId, _node);				
		}
		
		// The data must contain a node with ID 1, or the lookup throws.
		rootNode = nodelist.dictionary[1];
		currentNode = rootNode;
		// The child list is resolved right away, so the options under the root are ready as soon
		// as the tree is built.
		currentNodeChildList = getChildListByParent(currentNode);
	}
	
	
	public void setCurrentNode(int currentNodeID){
		currentNode = nodelist.dictionary[currentNodeID];
		currentNodeChildList = getChildListByParent(currentNode);
	}

	//得到父节点的所有孩子节点
	List<ParentTreeNode> getChildListByParent(ParentTreeNode parentNode){
		List<ParentTreeNode> childList = new List<ParentTreeNode>();
		for(int i = 0 ; i< parentNode.childNodeIDList.Count ; ++i)
		{
			// Every child ID must name a node in the list, or the lookup throws.
			ParentTreeNode childNode = nodelist.dictionary[parentNode.childNodeIDList[i]];
			childList.Add(childNode);
		}
		
		return childList;
	}


}
