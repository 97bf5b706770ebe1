/*
 * Keeps a fixed number of slots holding copies of the prefabs listed in PoolObjects, so
 * Instantiate can reactivate an idle copy instead of cloning again. Three parallel arrays record
 * each slot's object, the PoolObjects index of its prefab (-1 when the slot is free) and whether
 * it is in use. Start builds these arrays, so it must run before the other methods touch them.
 * Prefabs not listed are cloned and destroyed directly and never tracked.
 */
using UnityEngine;

public class ObjectPoolManager:Singleton<ObjectPoolManager>
{
	/// <summary>
	/// A prefab's index in this array is the id stored in poolObjectID.
	/// </summary>
	public GameObject[]	PoolObjects;
	public int	PoolCapacity = 64;		// 오브젝트풀 사이즈. 디폴트 = 64

	private GameObject[]	objectPool;				// 할당된 오브젝트가 담기는 곳
	private int[]				poolObjectID;			// 할당된 오브젝트의 ID
	private bool[]					poolObjectIsActive;		// 할당된 오브젝트의 활성화 여부

	/// <summary>
	/// Read only when a new copy is needed. If its slot has id -1, that slot is taken and the value
	/// advances by one, wrapping at PoolCapacity. Otherwise the value stays put and the search
	/// below picks the slot.
	/// </summary>
	private int					currentObjectPoolIndex;	// 마지막으로 할당한 오브젝트의 인덱스값을 담고 있다.

	public void Start()
	{
		objectPool	= new GameObject[PoolCapacity];
		poolObjectID		= new int[PoolCapacity];
		poolObjectIsActive	= new bool[PoolCapacity];
		
		for(int i = 0; i < PoolCapacity; i++){
			objectPool[i]			= null;
			poolObjectID[i]		= -1;
			poolObjectIsActive[i]	= false;
		}

		currentObjectPoolIndex	= 0;
	}
	
	/// <summary>
	/// Returns null when PoolObjects is null. The first inactive slot with the same id is
	/// reactivated and given the prefab's tag, layer and the new pose. A new copy is made only when
	/// the scan reaches the last slot with no match.
	/// </summary>
	public GameObject Instantiate( GameObject obj, Vector3 pos, Quaternion rot )
	{
		GameObject ret_obj	= null;
		
		if( PoolObjects != null )
		{
			int	id	= -1;
			
			// 생성하고자 하는 오브젝트가 오브젝트풀에 등록 되있는 것인지 판단.
			for( int i = 0; i < PoolObjects.Length; i++ )
			{
				if( PoolObjects[i] == obj )
				{
					id	= i;	break;
				}
			}
			
			if( id == -1 )	// 오브젝트풀에 등록 안된 오브젝트.
				ret_obj	= Object.Instantiate( obj, pos, rot ) as GameObject;
			else	// 등록 된 오브젝트.
			{
				for( int i = 0; i < objectPool.Length; i++ )
				{
					if(	poolObjectID[i] == id	&&
						poolObjectIsActive[i] == false )
					{	// 오브젝트풀에 있는 비활성화 상태인 오브젝트 활성화 시킨다.
						objectPool[i].SetActive(true);
						objectPool[i].tag		= obj.tag;
						objectPool[i].layer		= obj.layer;
						objectPool[i].transform.position	= pos;
						objectPool[i].transform.rotation	= rot;
						
						poolObjectIsActive[i]	= true;
						
						ret_obj		= objectPool[i];
						break;
					}
					else if( i == objectPool.Length-1 )
					{	// 오브젝트 새로 생성.
						// With capacity 64, the first 64 copies fill slots 0 to 63 in order and
						// the cursor wraps to 0. After that, slot 0 is occupied, so the search
						// runs.
						int	nextIndex	= currentObjectPoolIndex;
						
						if( poolObjectID[nextIndex] != -1 )
						{	// 인덱스 할당 가능 알고리즘
							// Slots are preferred in this order: a never-used slot, then any
							// inactive slot (here it can only hold another prefab), then the last
							// slot with this id, even if that copy is active and already handed
							// out. If no slot matches, the cursor slot is kept.
							for( int j = 0; j < poolObjectID.Length; j++ )
							{	// 로딩된적이 없는 노드는 바로 인덱스값 부여
								if( poolObjectID[j] == -1 )
								{
									nextIndex	= j; 
									break;
								}
								
								if( j == objectPool.Length-1 )
								{	// 비활성화 상태인 노드부터 인덱스값 부여.
									for( int k = 0; k < poolObjectIsActive.Length; k++ )
									{
										if( poolObjectIsActive[k] == false )
										{
											nextIndex	= k;
											break;
										}
										
										if( k == objectPool.Length-1 )
										{	// 전부 꽉 찬 경우 같은 id 가 담긴 노드를 재사용한다.
											for( int m = 0; m < poolObjectID.Length; m++ )
											{
												if( poolObjectID[m] == id )
												{
													nextIndex	= m;
													
													if( poolObjectIsActive[m] == false )
														break;
												}
											}
										}
									}
								}
							}
							
							// The chosen slot's old copy is destroyed, so existing references to
							// it go stale.
							if( poolObjectID[nextIndex] != -1 )
							{	// 이미 로딩된 노드는 제거한다.
								
								Object.Destroy( objectPool[nextIndex] );	objectPool[nextIndex	]	= null;
							}
						}
						else
							// 인덱스 할당 준비
							currentObjectPoolIndex	= (currentObjectPoolIndex+1)%PoolCapacity;
						
						objectPool[nextIndex]	= Object.Instantiate( obj, pos, rot ) as GameObject;
						
						objectPool[nextIndex].transform.position	= pos;
						objectPool[nextIndex].transform.rotation	= rot;

						poolObjectID[nextIndex]		= id;
						
						poolObjectIsActive[nextIndex]	= true;
						
						ret_obj		= objectPool[nextIndex];	break;
					}		
				}
			}
		}
		
		return ret_obj;
	}
	
	public GameObject Instantiate( GameObject obj )
	{
		return	Instantiate( obj, obj.transform.position, obj.transform.rotation );
	}
	
	/// <summary>
	/// Pooled copies are only deactivated and stay in their slot for reuse. An object found in no
	/// slot is destroyed outright once the scan reaches the last slot.
	/// </summary>
	public void Destroy( GameObject obj )
	{
		for( int i = 0; i < objectPool.Length; i++ )
		{
			if( objectPool[i] == obj )
			{
				objectPool[i].SetActive(false);
				poolObjectIsActive[i]	= false;
				break;
			}
			else if( i == objectPool.Length-1 )
				// 먼저 할당된 오브젝트가 아닌경우
				Object.Destroy( obj );
		}
	}
	
	/// <summary>
	/// Destroys every pooled copy, active or not, and resets all slots and the cursor to Start's
	/// state.
	/// </summary>
	public void Destroy()
    {
        for (int i = 0; i < PoolCapacity; i++)
        {
            if(objectPool[i] != null)
            {
                Object.Destroy(objectPool[i]);
                objectPool[i] = null;
            }
            poolObjectID[i] = -1;
            poolObjectIsActive[i] = false;
        }

        currentObjectPoolIndex = 0;
    }
	
	/// <summary>
	/// Destroys every copy of the given prefab and frees its slots, so they are taken first next
	/// time. An unlisted prefab changes nothing, and the cursor is left alone.
	/// </summary>
	public void DestroyAll( GameObject obj )
	{
		int	id	= -1;
		
		if( PoolObjects != null )
		{
			// id 를 찾는다.
			for( int i = 0; i < PoolObjects.Length; i++ )
			{
				if( PoolObjects[i] == obj )
				{
					id	= i;	break;
				}
			}
			
			if( 0 <= id )
			{
				for( int j = 0; j < poolObjectID.Length; j++ )
				{
					if( poolObjectID[j] == id )
					{
						if( objectPool[j] != null )
						{
							Object.Destroy( objectPool[j] );	objectPool[j]	= null;
						}

						poolObjectID[j] = -1;
						
						poolObjectIsActive[j] = false;
					}
				}
			}
		}		
	}
}
