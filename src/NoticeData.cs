/*
 * Keeps notice flap state in one static instance that every caller reads and writes through inst.
 */
using UnityEngine;
using Fish;

public class NoticeFlapData{
	public bool isInitFlap = false;
	public bool needFlapFace = false;

	public int noticeCount = 0;

	public bool hasShowFlap = false;

	public long FlapUserId;

	public static NoticeFlapData inst = new NoticeFlapData();
}
