/*
 * Provides a generic tree in which each node is a list of child trees holding one value, and a
 * comparer for WinForms tree nodes. The comparer orders pairs of folder nodes by last-modified
 * date, newest first, and treats every other pair as equal.
 */
using System;
using PhotoOrganizerCore;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PhotoOrganizer
{
	public class Tree<T> : List<Tree<T>>
	{
		private T _value;

		/// <summary>
		/// If assigning the value or adding children throws, the exception is logged and swallowed,
		/// so the node keeps whatever was set before the failure.
		/// </summary>
		public Tree(T value, IEnumerable<Tree<T>> children)
		{
			try
			{
				Value = value;
				AddRange(children);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("Error in Tree constructor", ex, false);
			}
		}

		public T Value
		{
			get
			{
				return _value;
			}

			set
			{
				_value = value;
			}
		}
	}

	public class NodeSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			var tx = x as TreeNode;
			var ty = y as TreeNode;
			var oOptions = (cOptionsTree)tx.Tag;
			var oOptions1 = (cOptionsTree)ty.Tag;
			if (oOptions.NodeType == cEnums.eNodeType.FolderNode && oOptions1.NodeType == cEnums.eNodeType.FolderNode)
			{
				var nix = (csFolderNodeInfo)oOptions.NodeInfoObject;
				var niy = (csFolderNodeInfo)oOptions1.NodeInfoObject;
				if (oOptions1.NodeType == cEnums.eNodeType.FolderNode && oOptions.NodeType == cEnums.eNodeType.FolderNode && nix != null && niy != null)
				{
					// The arguments are swapped to sort in descending order: when y is newer than
					// x the result is positive, so x sorts after y.
					return DateTime.Compare(niy.lastModifiedDate, nix.lastModifiedDate);
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		public NodeSorter()
		{
		}
	}
}
