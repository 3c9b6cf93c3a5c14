using UnityEngine;


/// <summary>
/// Base for flixel-style objects. Every update and draw hook is empty until a subclass overrides
/// it.
/// </summary>
public class FlxBasic{
    public int  ID;            //!< this FlxBasic's index in the global game object list
    public bool exists;        //!< whether this FlxBasic will be drawn/updated or ignored
    public bool active;        //!< whether this FlxBasic's preUpdate/update should be called at all
    public bool visible;       //!< whether this FlxBasic will be drawn or skipped
    public bool alive;         //!< whether this FlxBasic is active and existing
    public bool ignoreDrawDebug;

    public FlxBasic(){
        // -1 until the object is given an index.
        ID        = -1;
        exists    = true;
        active    = true;
        visible   = true;
        alive     = true;
        ignoreDrawDebug = false;
    }

    public virtual void destroy(){

    }

    public virtual void preUpdate(){

    }

    public virtual void update(){
    }

    public virtual void postUpdate(){

    }

    public virtual void draw(){

    }

    /// <summary>
    /// Clears alive and exists. revive restores both but leaves active and visible untouched.
    /// </summary>
    public virtual void kill(){
        alive = false;
        exists = false;
    }

    public void revive(){
        alive  = true;
        exists = true;
    }

    public string toString(){
        return FlxU.getClassName(this, true);
    }
}
