/// <summary>
/// Lazily creates one shared TEntity per type using double-checked locking on a static lock object.
/// </summary>
public class Singleton<TEntity> where TEntity : class, new()
{
    private static volatile TEntity instance = null;
		
    private static object syncRoot = new object(); 

    public static TEntity Instance
	{ 
	     get
		 { 
		    if(instance == null)
			{ 
			   lock (syncRoot)
			    {
			      if (instance == null)
			 		instance = new TEntity();
			     }
			 } 
		  return instance; 
		}
	}
}
