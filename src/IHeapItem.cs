/*
 * Makes items comparable to their own type, with a settable heapIndex.
 */
using System;

public interface IHeapItem <T>: IComparable<T>
{
 int heapIndex{
    	get;
    	set;
    }
}
