/*
 * A saved record of one task chain: its key, the visited nodes in order and the chain status. The
 * checks tell whether a node is running (last node while the chain is None or Started), done, or
 * never reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MOD
{
[Serializable]
public class TaskChainRecord : MOD_ES3Data
{
	public string ChainKey;
	public List<TaskNodeRecord> NodeRecords;
	public ETaskChainStatus ChainStatus;
	
	public bool CheckNodeComplete(string nodeKey)
	{
		if (CheckNodeRun(nodeKey))
		{
			return false;
		}
		return NodeRecords.Find(o => o.NodeKey == nodeKey) != null;
	}
	
	public bool CheckNodeRun(string nodeKey)
	{
		// NodeRecords must hold at least one entry, because Last throws on an empty list.
		return NodeRecords.Last().NodeKey == nodeKey && (ChainStatus == ETaskChainStatus.Started || ChainStatus == ETaskChainStatus.None);
	}
	
	public bool CheckNodeUnActive(string nodeKey)
	{
		return NodeRecords.Find(o => o.NodeKey == nodeKey) == null;
	}
}

[Serializable]
public class TaskNodeRecord : MOD_ES3Data
{
	public string NodeKey;
}
}
