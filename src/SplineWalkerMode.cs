 using UnityEngine;
 
 public enum SplineWalkerMode
 {
     Once,
     Loop,
     PingPong
 }
