// Description:
// The Skeleton is just a basic walking enemy.  It doesn't do anything fancy,
// except make sure that it stays within platform boundaries.

using UnityEngine;

public class Skeleton : DamagerBase
{
    public const double JUMP_FREQUENCY = 2.5;
    public const int JUMP_HEIGHT = 250;

    public enum SkeletonType
    {
        Walk,
        Run,
        Jump
    };

    private SkeletonType _type;

    int moveSpeed;

    FlxTimer timerJump;

    // constructor
    public Skeleton(
        SkeletonType type,          // skeleton type
        float passedDamage, // how much damage this enemy does
        int passedX,        // world's X
        int passedY         // world's Y
        ) : base(passedDamage, passedX * 16, passedY * 16) // call base constructor
    {
        _type = type;

        // set graphic of this object using sprite sheet
        loadGraphic(EmbedProvider.Instance().GetSkeletonSprite(), true, true, 16, 24);

        switch (_type)
        {
            case SkeletonType.Walk:
                moveSpeed = 30;
            	break;
            case SkeletonType.Run:
                moveSpeed = 60;
                break;
            case SkeletonType.Jump:
                moveSpeed = 0;
                timerJump = new FlxTimer();
                // Fires once after 2.5 seconds; update restarts it after each jump.
                timerJump.start(Skeleton.JUMP_FREQUENCY, 1);
                break;
        }


        // define hitbox for this object (& sprite frame size)
        width = 6;
        // A 6x8 hitbox in a 16x24 frame: offset.x 5 = (16 - 6) / 2 centres it, and offset.y 16 =
        // 24 - 8 puts it at the feet.
        height = 8;
        // center hitbox on sprite
        offset.x = 5;
        offset.y = 16;

        // The base places the object at tile * 16, so tile (3, 2) gives (48, 32), shifted here to
        // (53, 40).
        x += 5;
        y += 8;

        // set acceleration for y (Gravity)
        acceleration.y = 420;

        // set initial velocity
        velocity.x = moveSpeed;

        // enable animations
        addAnimation("walk", new int[] { 0, 1, 0, 2 }, 6, true);
        addAnimation("run", new int[] { 0, 1, 0, 2 }, 12, true);
        addAnimation("jump", new int[] { 2 }, 0, false);
        addAnimation("idle", new int[] { 0 }, 0, false);
        
        if (_type == SkeletonType.Walk)
            play("walk");
        if (_type == SkeletonType.Run)
            play("run");
        if (_type == SkeletonType.Jump)
            play("idle");

        // initialize facing
        facing = LEFT;
    }

    // update - run every frame
    public override void update()
    {
        // Dead skeletons skip their own logic, but base.update still runs.
        if (!isDead)
        {
            // Turns whenever it is off the floor, which covers ledges and any time in the air.
            if (_type == SkeletonType.Walk || _type == SkeletonType.Run)
            {
		        // make sure the enemy don't fall of edges
		        if (!isTouching(FlxObject.FLOOR))
		        {
                    // reached an edge
                    turnAround();
		        }
		        else if (isTouching(FlxObject.LEFT) || isTouching(FlxObject.RIGHT))
		        {
                    // hit wall
                    turnAround();
		        }
            }

            if (_type == SkeletonType.Jump)
            {
                if (timerJump.finished)
                {
                    // Negative y is upward, against the 420 gravity.
                    velocity.y = -JUMP_HEIGHT;
                    timerJump.start(Skeleton.JUMP_FREQUENCY, 1);
                }

                // Exact match, so touching the floor and a wall together does not count.
                if (touching == FlxObject.FLOOR)
                    play("idle");
                else if (velocity.y < 0)
                    play("jump");
            }
        }

        // continue to process this object
        base.update();
    }

    /// <summary>
    /// The new direction depends only on facing; the speed sign is rebuilt from moveSpeed.
    /// </summary>
    private void turnAround()
    {
        // change direction
        if (facing == RIGHT)
        {
            facing = LEFT;
            velocity.x = -moveSpeed;
        }
        else
        {
            facing = RIGHT;
            velocity.x = +moveSpeed;
        }
    }

} // end class
