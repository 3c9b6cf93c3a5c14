using System.Collections.Generic;

/// <summary>
/// A list of FlxBasic (groups nest) updated, drawn and destroyed together. Removing leaves an
/// empty slot that the next add fills, so members can hold nulls.
/// </summary>
public class FlxGroup : FlxBasic{
    public List<FlxBasic> members;

    public FlxGroup() : base(){
        members = new List<FlxBasic>();
    }

    /// <summary>
    /// Slots in use, empty slots included.
    /// </summary>
    public int length{
        get { return members.Count; }
    }

    /// <summary>
    /// Null is ignored, and so is an object already in the group.
    /// </summary>
    public FlxBasic add(FlxBasic Object){
        if(Object == null || members.Contains(Object))
            return Object;
        int free = members.IndexOf(null);
        if(free >= 0)
            members[free] = Object;
        else
            members.Add(Object);
        return Object;
    }

    public FlxBasic remove(FlxBasic Object){
        int index = members.IndexOf(Object);
        if(index < 0)
            return null;
        members[index] = null;
        return Object;
    }

    /// <summary>
    /// Members that exist and are active get preUpdate, update and postUpdate. Members added
    /// during the loop are updated in the same pass.
    /// </summary>
    public override void update(){
        for(int i = 0; i < members.Count; i++){
            FlxBasic basic = members[i];
            if(basic != null && basic.exists && basic.active){
                basic.preUpdate();
                basic.update();
                basic.postUpdate();
            }
        }
    }

    /// <summary>
    /// Members that exist and are visible are drawn; the others have their GameObjects hidden.
    /// </summary>
    public override void draw(){
        for(int i = 0; i < members.Count; i++){
            FlxBasic basic = members[i];
            if(basic == null)
                continue;
            if(basic.exists && basic.visible)
                basic.draw();
            else
                hide(basic);
        }
    }

    public override void destroy(){
        for(int i = 0; i < members.Count; i++){
            if(members[i] != null)
                members[i].destroy();
        }
        members.Clear();
        base.destroy();
    }

    private static void hide(FlxBasic basic){
        FlxGroup group = basic as FlxGroup;
        if(group != null){
            foreach(FlxBasic member in group.members){
                if(member != null)
                    hide(member);
            }
            return;
        }
        FlxObject flxObject = basic as FlxObject;
        if(flxObject != null)
            flxObject.setViewActive(false);
    }
}
