/*
 * Generic list wrapper with a random pick and an in-place shuffle. GetAll hands out the live inner
 * list, so changes made through it show in the group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class group<T>
{
    protected List<T> items;

    public group()
    {
        items = new List<T>();
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    public List<T> GetAll()
    {
        return items;
    }

    public void Clear()
    {
        items.Clear();
    }

    public int Count
    {
        get { return items.Count; }
    }

    public T Find(Predicate<T> predicate)
    {
        return items.Find(predicate);
    }

    public T selectRandom(bool remove = true)
    {
        // Picks a uniform index from 0 to Count-1, so an empty group throws on the index. Removal
        // takes the first equal item, which with duplicates may not be the rolled one.
        int roll = UnityEngine.Random.Range(0, items.Count);
        T select = items[roll];
        if (remove) items.Remove(select);
        return select;
    }

    public void Shuffle()
    {
        System.Random rng = new System.Random();
        for (int i = items.Count - 1; i > 0; i--)
        {
            int j = rng.Next(0, i + 1);
            // 交换 items[i] 和 items[j]
            T temp = items[i];
            items[i] = items[j];
            items[j] = temp;
        }
    }
}
