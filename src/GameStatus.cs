// The app's status under the name that GameManager and SpecialRoadItemRolling use.
global using GameStatus = APPSTATUS;
