/*
 * Builds a random dungeon by chaining prefabs. OnEnable places a first room at the origin, and
 * ConnectCorridor hangs a corridor off each free connector. ConnectRoom or ConnectTurn then
 * attaches a room or a turn piece to that corridor and calls ConnectCorridor again. The times
 * counter drops by one on each step, and each spawned object's name is prefixed with the times
 * value at which it was made. Because the class runs in edit mode, every enable also builds a new
 * set of pieces in the editor.
 */
using UnityEngine;
 
[System.Serializable]
[ExecuteInEditMode]
public class GenerateLevel : MonoBehaviour {
 public GameObject[] rooms;
 public GameObject[] corridorsVertical;
 public GameObject[] corridorsHorizontal;
 public GameObject[] corridorsLinkUp;
 public GameObject[] corridorsLinkDown;
 public GameObject[] corridorsLinkLeft;
 public GameObject[] corridorsLinkRight;
 
 public virtual void OnEnable () {
 // Random.Range(0,14) gives 0..13, and dividing by 5 gives 0, 1 or 2, so the first room is one of
 // rooms[0] to rooms[2].
 GameObject firstroom = (GameObject)Instantiate(rooms[Random.Range(0,14)/5]);
 // x-coordinate
 Vector3 pos = firstroom.transform.position;
 pos.x = 0;
 // y-coordinate
 pos.y = 0;
 // z-coordinate
 pos.z = 0;
 firstroom.transform.position = pos;
 // The 100_ prefix sets the first room apart from the pieces made by the chain, which are named
 // with times values of 10 or less.
 firstroom.name = "100_" + firstroom.name;
 // NONE leaves all four connectors free, and a depth of 10 counts down through both corridor and
 // room or turn steps.
 ConnectCorridor(firstroom,CONNECT_POINT.NONE,10);
 }
 
 /// <summary>
 /// Adds a straight corridor at each connector the room has, except the side named by
 /// alreadyConnected, where the room was reached from. Each corridor then gets a room or a turn
 /// with times-1. This method does not check times itself, so a call with times 0 still adds
 /// corridors, but their ConnectRoom or ConnectTurn call gets -1 and returns at once.
 /// </summary>
 public virtual void ConnectCorridor (GameObject room1,CONNECT_POINT alreadyConnected,int times) {
 GameObject other;
 Transform other1connectionLeft;
 Transform other2connectionRight;
 Transform other1connectionDown;
 Transform other2connectionUp;
 int vert;
 vert = 0;
 Transform room1connectionLeft = room1.transform.Find("_connectionLeft");
 Transform room1connectionRight = room1.transform.Find("_connectionRight");
 Transform room1connectionUp = room1.transform.Find("_connectionUp");
 Transform room1connectionDown = room1.transform.Find("_connectionDown");
 // Random.Range(0,9)/5 maps 0..4 to 0 and 5..8 to 1. The vertical corridor chosen here is used for
 // both the up and down sides, so corridorsVertical needs at least two entries.
 vert = Random.Range(0,9)/5;
 // always have a corridor to left
 if(room1connectionLeft != null && alreadyConnected != CONNECT_POINT.LEFT) {
 other = (GameObject)Instantiate(corridorsHorizontal[0]);
 other.name = times + "_" + other.name;
 other2connectionRight = other.transform.Find("_connectionRight");
 // The corridor's root is placed at the room connector minus the corridor connector's local
 // offset, so the two connectors meet. This only works while the connector is a direct child of an
 // unrotated, unscaled root.
 other.transform.position = room1connectionLeft.position - other2connectionRight.localPosition;
 // The same 0..8 divided by 5 split gives a room with a 5 in 9 chance and a turn with a 4 in 9
 // chance.
 if(Random.Range(0,9)/5 == 0)
 ConnectRoom(other, CONNECT_POINT.LEFT, times-1);
 else
 ConnectTurn(other, CONNECT_POINT.LEFT, times-1);
 }
 // always have a corridor to right
 if(room1connectionRight != null && alreadyConnected != CONNECT_POINT.RIGHT) {
 other = (GameObject)Instantiate(corridorsHorizontal[0]);
 other.name = times + "_" + other.name;
 other1connectionLeft = other.transform.Find("_connectionLeft");
 other.transform.position = room1connectionRight.position - other1connectionLeft.localPosition;
 if(Random.Range(0,9)/5 == 0)
 ConnectRoom(other, CONNECT_POINT.RIGHT,times-1);
 else
 ConnectTurn(other, CONNECT_POINT.RIGHT,times-1);
 }
 // always have a corridor upwards
 if(room1connectionUp != null && alreadyConnected != CONNECT_POINT.UP) {
 other = (GameObject)Instantiate(corridorsVertical[vert]);
 other.name = times + "_" + other.name;
 other1connectionDown = other.transform.Find("_connectionDown");
 other.transform.position = room1connectionUp.position - other1connectionDown.localPosition;
 if(Random.Range(0,9)/5 == 0)
 ConnectRoom(other, CONNECT_POINT.UP,times-1);
 else
 ConnectTurn(other, CONNECT_POINT.UP,times-1);
 }
 // always have a corridor downwards
 if(room1connectionDown != null && alreadyConnected != CONNECT_POINT.DOWN) {
 other = (GameObject)Instantiate(corridorsVertical[vert]);
 other.name = times + "_" + other.name;
 other2connectionUp = other.transform.Find("_connectionUp");
 other.transform.position = room1connectionDown.position - other2connectionUp.localPosition;
 if(Random.Range(0,9)/5 == 0)
 ConnectRoom(other, CONNECT_POINT.DOWN,times-1);
 else
 ConnectTurn(other, CONNECT_POINT.DOWN,times-1);
 }
 }
 
 /// <summary>
 /// Puts a room at the given end of the corridor and passes the opposite side as alreadyConnected,
 /// so the next ConnectCorridor does not build back toward this corridor. The recursion stops here
 /// once times is below 1.
 /// </summary>
 public virtual void ConnectRoom (GameObject corridor,CONNECT_POINT where,int times) {
 GameObject other = null;
 Transform other1 = null;
 Transform other2 = null;
 CONNECT_POINT alreadyConnected = default(CONNECT_POINT);
 int rand;
 Debug.Log("times: " + times);
 if(times <1)
 return;
 switch(where) {
 // connect somewhere to left :)
 case CONNECT_POINT.LEFT:{
 alreadyConnected = CONNECT_POINT.RIGHT;
 // 10..18 divided by 5 gives 2 or 3, so rooms on the left or right come from rooms[2] or rooms[3].
 rand = Random.Range(10,19)/5;
 other = (GameObject)Instantiate(rooms[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionLeft");
 other2 = other.transform.Find("_connectionRight");
 break;
 }
 // connect somewhere to right
 case CONNECT_POINT.RIGHT:{
 alreadyConnected = CONNECT_POINT.LEFT;
 rand = Random.Range(10,19)/5;
 other = (GameObject)Instantiate(rooms[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionRight");
 other2 = other.transform.Find("_connectionLeft");
 break;
 }
 // connect somewhere upwards
 case CONNECT_POINT.UP:{
 alreadyConnected = CONNECT_POINT.DOWN;
 // 0..18 divided by 5 gives 0 to 3, so the rooms array needs at least four entries.
 rand = Random.Range(0,19)/5;
 other = (GameObject)Instantiate(rooms[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionUp");
 other2 = other.transform.Find("_connectionDown");
 break;
 }
 // connect somewhere downwards
 case CONNECT_POINT.DOWN:{
 alreadyConnected = CONNECT_POINT.UP;
 // Downward rooms come only from rooms[0] or rooms[1].
 rand = Random.Range(0,9)/5;
 other = (GameObject)Instantiate(rooms[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionDown");
 other2 = other.transform.Find("_connectionUp");
 break;
 }
 } // end case
 // Uses the same alignment as ConnectCorridor: the new room's matching connector is placed on the
 // corridor's end connector.
 other.transform.position = other1.position - other2.localPosition;
 // A room reached at times 1 still calls ConnectCorridor with 0, which adds corridors whose
 // follow-up calls then stop.
 ConnectCorridor(other,alreadyConnected,times-1);
 }
 
 /// <summary>
 /// Attaches a link piece at the given end of the corridor. The piece comes from the array for the
 /// opposite side, because that side is where it joins. The chain then goes on through
 /// ConnectCorridor from the link with times-1.
 /// </summary>
 public virtual void ConnectTurn (GameObject corridor,CONNECT_POINT where,int times) {
 GameObject other = null;
 Transform other1 = null;
 Transform other2 = null;
 CONNECT_POINT alreadyConnected = default(CONNECT_POINT);
 int rand;
 if(times <1)
 return;
 // Up and down keep this 0 or 1 value, so corridorsLinkUp and corridorsLinkDown each need two
 // entries.
 rand = Random.Range(0,9)/5;
 switch(where) {
 // connect somewhere to left :)
 case CONNECT_POINT.LEFT:{
 // Left and right draw again from 0..13 divided by 5, giving 0 to 2, so these link arrays need
 // three entries.
 rand = Random.Range(0,14)/5;
 alreadyConnected = CONNECT_POINT.RIGHT;
 other = (GameObject)Instantiate(corridorsLinkRight[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionLeft");
 other2 = other.transform.Find("_connectionRight");
 break;
 }
 // connect somewhere to right
 case CONNECT_POINT.RIGHT:{
 rand = Random.Range(0,14)/5;
 alreadyConnected = CONNECT_POINT.LEFT;
 other = (GameObject)Instantiate(corridorsLinkLeft[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionRight");
 other2 = other.transform.Find("_connectionLeft");
 break;
 }
 // connect somewhere upwards
 case CONNECT_POINT.UP:{
 alreadyConnected = CONNECT_POINT.DOWN;
 other = (GameObject)Instantiate(corridorsLinkDown[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionUp");
 other2 = other.transform.Find("_connectionDown");
 break;
 }
 // connect somewhere downwards
 case CONNECT_POINT.DOWN:{
 alreadyConnected = CONNECT_POINT.UP;
 other = (GameObject)Instantiate(corridorsLinkUp[rand]);
 other.name = times + "_" + other.name;
 other1 = corridor.transform.Find("_connectionDown");
 other2 = other.transform.Find("_connectionUp");
 break;
 }
 } // end case
 // Aligns the link's connector with the corridor's end connector, as in the other placement steps.
 other.transform.position = other1.position - other2.localPosition;
 ConnectCorridor(other,alreadyConnected,times-1);
 }
}
