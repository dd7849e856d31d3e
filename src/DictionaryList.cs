using System.Collections.Generic;

/// <summary>
/// A map that keeps its keys in the order they were added; a duplicate key fails on Add.
/// </summary>
public class DictionaryList<K, V> {
	public List<K> keyList = new List<K>();
	public Dictionary<K, V> dictionary = new Dictionary<K, V>();

	public void Add(K key, V value){
		dictionary.Add(key, value);
		keyList.Add(key);
	}

	public V getValue(K key){
		return dictionary[key];
	}

	public V getValueByIndex(int index){
		return dictionary[keyList[index]];
	}

	public int Length(){
		return keyList.Count;
	}

	public void Remove(K key){
		dictionary.Remove(key);
		keyList.Remove(key);
	}
}
