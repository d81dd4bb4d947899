using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lane (slot) logic between horses. tempSlowDownSpeed of -1 means unhampered; any other value is
/// the speed a horse is capped to behind the horse ahead.
/// </summary>
public class RaceCollisions
{
    //----------------------------
    public const int INITIAL_100_METERS = 100;
    public const int INITIAL_200_METERS = 200;
    private const int SAFE_OVERTAKE_DISTANCE = 6;
    private const int INITIAL_400_METERS = 400;
    private const int MAX_SLOT_SPREAD = 9;
    //-----------------------------
    //These horses are close/touching each other
    private ArrayList theCompetition = new ArrayList();
    //-----------------------------
    //Leading horse
    private RaceHorse _leadingHorse;
    private RaceHorse _losingHorse;
    private int[] _ranking;
    private float[] _distancesTravelled;
    private int _spreadDistance;
    public RaceHorse[] horses;

    public void detectCollisionRange(RaceHorse h)
    {
        horsesInRange(h.currentSlot, h);

        // With nobody close in its lane, the horse's speed cap is lifted.
        if (theCompetition.Count == 0)
        {
            if (isBeingHampered(h))
            {
                h.tempSlowDownSpeed = -1;
            }
        }

        detectCollisions(h);
    }

    // This thing determines who is the fastes horse
    public int[] determineRank()
    {
        // horses must hold at least HORSE_AMOUNT entries, and leadingHorse and losingHorse must be
        // set before the first call, since both are read in the loop.
        int[] localRanking = new int[horses.Length];
        float[] localDistancesTravelled = new float[horses.Length];

        if (horses.Length > 0)
        {
            List<KeyValuePair<string, float>> list = new List<KeyValuePair<string, float>>();

            for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
            {
                list.Add(new KeyValuePair<string, float>(horses[i].horseNumber.ToString(), horses[i].distanceTravelled)); //add the key values up
                if (horses[i].distanceTravelled > leadingHorse.distanceTravelled)
                { //no change the leading horse is the horse that was ahead
                    leadingHorse = horses[i];
                }
                else if (horses[i].distanceTravelled == leadingHorse.distanceTravelled)
                {
                    // On equal distance, the lower horseNumber leads.
                    if (horses[i].horseNumber < leadingHorse.horseNumber)
                    {
                        leadingHorse = horses[i];
                    }
                } 

                if (horses[i].distanceTravelled < losingHorse.distanceTravelled)
                {
                    //no change the losing horse is the horse behind
                    losingHorse = horses[i];
                }
            }

            list.Sort(
                delegate(KeyValuePair<string, float> firstPair,
                KeyValuePair<string, float> nextPair)
                {
                    return firstPair.Value.CompareTo(nextPair.Value);
                }
            );

            // Sorting ascending and then reversing gives the furthest horse first. List.Sort is
            // not stable, so horses with equal distance may come out in either order.
            list.Reverse();

            //sets the final rank
            int q = 0;
            foreach (KeyValuePair<string, float> kvp in list)
            {
                //The rank is sorted so we don't have to worry about messing it up
                horses[int.Parse(kvp.Key)].rank = q + 1;
                localRanking[q] = horses[int.Parse(kvp.Key)].horseNumber;
                localDistancesTravelled[q] = horses[int.Parse(kvp.Key)].distanceTravelled;

                q++;
            }
        }

        ranking = localRanking;
        _distancesTravelled = localDistancesTravelled;

        return localRanking;
    }

    //returns false is no body is there
    private bool isBeingHampered(RaceHorse horse)
    {
        if (horse.tempSlowDownSpeed != -1)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Equal distances put neither horse in front, so keepSlowestBehind then does nothing.
    /// </summary>
    private bool isInFront(RaceHorse a, RaceHorse b)
    {
        //assume they are in the same slot and they already know they are close
        if (a.distanceTravelled > b.distanceTravelled)
        {
            return true;
        }

        return false;
    }

    //The horses are pretty close to each other
    private bool isFaster(RaceHorse a, RaceHorse b)
    {
        //If they are not being hampered, check their max speeds
        if (!isBeingHampered(a))
        {
            if (isBeingHampered(b))
            {
                if (a.maxSpeed > b.tempSlowDownSpeed) //This is for an emergency occurance when one horse changes the direction
                {
                    return true; // but the other one is still wanting to move in that position (deadlock)
                }
            }
            else
            {
                if (a.maxSpeed > b.maxSpeed)
                {
                    return true;
                }
            }
        }
        else if (isBeingHampered(a))
        {
            if (isBeingHampered(b))
            {
                if (a.tempSlowDownSpeed >= b.tempSlowDownSpeed) // they are being tripped so their maxSpeed is watered down
                {
                    return true;
                }
            }
            else
            {
                if (a.tempSlowDownSpeed >= b.maxSpeed)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool othersAround()
    {
        if (theCompetition.Count != 0)
        {
            return true;
        }

        return false;
    }

    private float determineDistance(RaceHorse a, RaceHorse b)
    {
        float distance = Vector3.Distance(
            new Vector3(a.transformX, a.transformY, a.transformZ),
            new Vector3(b.transformX, b.transformY, b.transformZ)
        );

        return distance;
    }

    /// <summary>
    /// When the horse behind is faster, its speed is capped to the front horse's effective speed,
    /// which is its cap if set, else its maxSpeed.
    /// </summary>
    private void keepSlowestBehind(RaceHorse a, RaceHorse b)
    {
        //keep the slowest back, go away from each horse

        //do they are in the same slot and it's not the same horse
        if (a.currentSlot == b.currentSlot && a != b)
        {

            if (isInFront(a, b))
            {

                if (isFaster(b, a))
                {

                    if (a.tempSlowDownSpeed == -1)
                    {
                        b.tempSlowDownSpeed = a.maxSpeed;
                    }
                    else if (a.tempSlowDownSpeed != -1)
                    {
                        b.tempSlowDownSpeed = a.tempSlowDownSpeed;
                    }
                }
            }
            else if (isInFront(b, a))
            {

                if (isFaster(a, b))
                {

                    if (b.tempSlowDownSpeed == -1)
                    {
                        a.tempSlowDownSpeed = b.maxSpeed;
                    }
                    else if (b.tempSlowDownSpeed != -1)
                    {
                        a.tempSlowDownSpeed = b.tempSlowDownSpeed;
                    }
                }
            }
        }
    }

    //return it to theCompetition 
    private void horsesInRange(int slotIndex, RaceHorse h)
    {
        //clears the previous data
        theCompetition.Clear();

        //resets the horse
        h.hasExtraEffort = false;

        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
        {
            //This horse will collide only if it's not itself
            if (horses[i] != h)
            {
                //Both horses need to be in the same slot
                if ((horses[i].currentSlot == slotIndex || horses[i].slot == slotIndex))
                {
                    //if the distance between the two horses are within a certain threshold, they are close to each other
                    if (determineDistance(horses[i], h) < RaceCollisions.SAFE_OVERTAKE_DISTANCE)
                    {
                        //choose the slowest horse to go back behind another horse
                        if (horses[i].currentSlot == h.currentSlot)
                        {
                            keepSlowestBehind(horses[i], h);
                        }

                        //now these horses are in collision next to each other
                        theCompetition.Add(horses[i]);
                    }
                }
            }

            //all horses can get in this spurt
            checkSeriai(h, horses[i]);
        }
    }

    //look for the minimal distance, check for the horses in the distance surrounding itself
    //rule 4: Try to find blanks first and get filled in, if their is not just SLOW IT DOWN!

    private bool pushOutHorse(RaceHorse hamperingHorse)
    {
        //finds out who are around the team
        //rule 4
         horsesInRange(hamperingHorse.currentSlot + 1, hamperingHorse);

        // Pushes only into lanes up to 10.
        if (!othersAround() && hamperingHorse.currentSlot + 1 < 11)
        {
            //there is a blank space above
            //move by pushing out
            hamperingHorse.slot = hamperingHorse.currentSlot + 1;
            //speed control is not necessary
            hamperingHorse.tempSlowDownSpeed = -1;

            return true;
        }
        else
        {
            return false;
        }
    }

    private bool attemptMoveUp(RaceHorse h)
    {
        //Check if there are any blank slots
        if ((h.currentSlot + 1) <= 11)
        {
            horsesInRange(h.currentSlot + 1, h);

            //move freely if nobody is around
            if (!othersAround())
            {
                h.slot = h.currentSlot + 1;
                h.tempSlowDownSpeed = -1;

                return true;
            }
        }

        //-------------------------------------------------------

        return false;
    }

    /// <summary>
    /// Does not check the lower bound itself. The caller ensures currentSlot - 1 &gt;= 0.
    /// </summary>
    private bool attemptMoveDown(RaceHorse h)
    {
        horsesInRange(h.currentSlot - 1, h);

        //move freely if nobody is around
        if (!othersAround())
        {
            h.slot = h.currentSlot - 1;
            h.tempSlowDownSpeed = -1;

            return true;
        }

        //-------------------------------------------------------

        return false;
    }

    //note that the slot increment for moving up is 1
    //the spread gets thinner when each horses moves up
    private void detectCollisions(RaceHorse h)
    {
        //only concentrate for the second half
        //NOTE THE SPREAD DISTANCE IS 0 IF NO COLLISIONS
        //INFINITY CORNER CHECK
        if (h.distanceTravelled > (h.lengthToRun - spreadDistance) && h.distanceTravelled > 400)
        {
            //so they dont go outerspace, and only for the horses ranked behind the first four
            if ((h.currentSlot + 1) < 9 && h.rank > 4)
            {
                // Lanes are 0 to 11. Counts use currentSlot of every horse, whatever its distance.
                int[] horsesIn = new int[12]; //n of slots

                for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
                {
                    horsesIn[horses[i].currentSlot]++; //counts the horses in each slot
                }

                // Below lane 6, a horse moves up while the lane above holds fewer than 2 horses.
                // Higher up, the lane above must be empty.
                if (horsesIn[h.currentSlot + 1] < 2 && h.currentSlot < 6) // if the number of horses above current horse is less than 2 and the horse is previously next to middle slot
                {
                    attemptMoveUp(h); //slot + 1
                }
                else if (horsesIn[h.currentSlot + 1] < 1) // if the slot above is empty
                {
                    attemptMoveUp(h);
                }
                else if (isBeingHampered(h)) //been hampered but cannot move up for somereason
                {

                    ArrayList blockers = new ArrayList(theCompetition);
                    if (!attemptMoveUp(h))
                    {
                        for (int i = 0; i < blockers.Count; i++)
                        {
                            RaceHorse hamperedBy = (RaceHorse)blockers[i];

                            if (isInFront(h, hamperedBy) && !isBeingHampered(h))
                            {
                                h.tempSlowDownSpeed = -1;
                            }
                            else //MOVE THE CAUSER OUT
                            {
                                //We need to move the horse that we are getting hindered by
                                //If it cannot move up, push out the horses close to the hampering horse.
                                if (!pushOutHorse(hamperedBy))
                                {
                                    for (int j = 0; j < RaceUtility.HORSE_AMOUNT; j++)
                                    {
                                        // Within 8 units, which includes hamperedBy itself at
                                        // distance 0.
                                        if (determineDistance(hamperedBy, horses[j]) < RaceCollisions.SAFE_OVERTAKE_DISTANCE + 2)
                                        {
                                            //we need to push a horse out! because the horse is being hampered even though it tried to migrate to the upper slot
                                            pushOutHorse(horses[j]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else //----BEHIND THE ACTUAL SLOTS----
            {
                // Leaders ranked 1 to 4 and horses in lane 8 or above refresh their neighbours
                // here.
                horsesInRange(h.currentSlot, h);
                ArrayList blockers = new ArrayList(theCompetition);

                if (isBeingHampered(h))
                {
                    if (othersAround() && !attemptMoveUp(h)) // if hampered, others around, and cannot move up
                    {
                        // Moves down only when a lower lane exists. In lane 0 it tries to push the
                        // blockers out instead.
                        if ((h.currentSlot - 1) >= 0)
                        {
                            attemptMoveDown(h); // move down one slot
                        }
                        else
                        {
                            //WE HAVE TO SLOW THE HORSE DOWN
                            for (int i = 0; i < blockers.Count; i++)
                            {
                                RaceHorse hamperedBy = (RaceHorse)blockers[i];
 
                                if (isInFront(h, hamperedBy) && !isBeingHampered(h))
                                {
                                    h.tempSlowDownSpeed = -1;
                                }
                                else //MOVE THE CAUSER OUT
                                {
                                    //We need to move the horse that we are getting hindered by
                                    //If it cannot move up, push out the horses close to the hampering horse.
                                    if (!pushOutHorse(hamperedBy))
                                    {
                                        for (int j = 0; j < RaceUtility.HORSE_AMOUNT; j++)
                                        {
                                            if (determineDistance(hamperedBy, horses[j]) < RaceCollisions.SAFE_OVERTAKE_DISTANCE + 2)
                                            {
                                                //we need to push a horse out! because the horse is being hampered even though it tried to migrate to the upper slot
                                                pushOutHorse(horses[j]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        //INFINITY CORNER CHECK ENDS <<<---------------------------------------------<<<<

        //NOTE THAT IT CHECKS THAT THE DISTANCE IS BEYOND THE INITIAL SPAWNING POINT.
        else if ((h.distanceTravelled > RaceCollisions.INITIAL_100_METERS && h.distanceTravelled < RaceCollisions.INITIAL_400_METERS)
            || (h.distanceTravelled > RaceCollisions.INITIAL_100_METERS && h.slot > 3))
        {
            // Only horses numbered above 5 follow their running style: styles 0 to 3 aim for lanes
            // 0, 1, 3 and 0. Every other horse aims for lane 0.
            if (h.runningStyle == 0 && h.horseNumber > 5)
            {
                moveByRunningStyle(h, 0);
            }
            else if (h.runningStyle == 1 && h.horseNumber > 5)
            {
                moveByRunningStyle(h, 1);
            }
            else if (h.runningStyle == 2 && h.horseNumber > 5)
            {
                moveByRunningStyle(h, 3);
            }
            else if (h.runningStyle == 3 && h.horseNumber > 5)
            {
                moveByRunningStyle(h, 0);
            }
            else
            {
                moveByRunningStyle(h, 0);
            }
        }
    }

    //it should go against !othersAround()
    private void moveByRunningStyle(RaceHorse h, int aimedForSlot)
    {
        //Case 1: Already in the slot running: then check if other horses around then move back 1 if they are
        //Case 2: Not in the slot running: then check if other horses around then move forward 1 if they are
        if (h.currentSlot == aimedForSlot)
        {
            //if the horse is already in the current slot they are running in,
            //then, try to move back 1 unit to see if they can get to the next space.
            horsesInRange(aimedForSlot, h);

            if (isBeingHampered(h) && othersAround())
            {
                horsesInRange(aimedForSlot + 1, h);
                if (!othersAround())
                {
                    h.slot = aimedForSlot + 1;
                }
            }
        }
        else if (h.currentSlot != aimedForSlot && h.currentSlot > aimedForSlot)
        {
            horsesInRange(h.currentSlot - 1, h);

            if (!othersAround())
            {
                //They prefer less trouble I guess
                h.slot = h.currentSlot - 1;

                h.tempSlowDownSpeed = -1;
            }
            else if (h.currentSlot < 4 && isBeingHampered(h))
            {
                horsesInRange(h.currentSlot + 1, h);
                if (!othersAround())
                {
                    //When you can't go down due to the crowd go up
                    h.slot = h.currentSlot + 1;

                    h.tempSlowDownSpeed = -1;
                }
            }
        }
    }

    private void checkSeriai(RaceHorse a, RaceHorse b)
    {
        // Only pairs that include the leader count. When both are spurting within two body
        // lengths, the non-leader gets extra effort.
        if (a == leadingHorse || b == leadingHorse)
        {
            //the leadingHorse should not be close so only the losing horse should be close
            if (a.horseNumber != b.horseNumber &&
               Mathf.Abs(a.distanceTravelled - b.distanceTravelled) <= (RaceUtility.HORSE_BODY_SIZE * 2.0f))
            {
                if (a.isSpurting && b.isSpurting)
                {
                    if (a != leadingHorse)
                    {
                        a.hasExtraEffort = true;
                    }

                    if (b != leadingHorse)
                    {
                        b.hasExtraEffort = true;
                    }
                }
            }
        }
    }

    public RaceHorse leadingHorse
    {
        get
        {
            return _leadingHorse;
        }
        set
        {
            _leadingHorse = value;
        }
    }

    public RaceHorse losingHorse
    {
        get
        {
            return _losingHorse;
        }
        set
        {
            _losingHorse = value;
        }
    }

    public int[] ranking
    {
        get
        {
            return _ranking;
        }
        set
        {
            _ranking = value;
        }
    }

    public float[] distancesTravelled
    {
        get
        {
            return _distancesTravelled;
        }
        set
        {
            _distancesTravelled = value;
        }
    }
    
    public int spreadDistance
    {
        get
        {
            return _spreadDistance;
        }
        set
        {
            _spreadDistance = value;
        }
    }
}
