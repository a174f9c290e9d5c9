/*
 * Fills a static table that maps an identifier to its expression text, using the array set in the
 * inspector. A static lookup reads that table and returns a readable message instead of throwing.
 * Every instance's Start adds to the same table, so a lookup made before any Start has run reports
 * that nothing was found.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryHelper : MonoBehaviour
{
	public Expression[] expressions;
	static Dictionary<string, string> _expressions;
	void Start()
	{
		if(_expressions == null) {
			_expressions = new Dictionary<string, string>();
		}

		if(expressions == null)
			return;

		if(expressions.Length <= 0)
			return;

		// Null entries are skipped, as are entries whose identifier or text is empty.
		foreach(Expression ex in expressions) {

			if(ex == null)
				continue;

			if(string.IsNullOrEmpty(ex.identifier) || string.IsNullOrEmpty(ex.expression))
				continue;

			// The first entry for an identifier wins, and later duplicates from any instance are
			// ignored.
			if(!_expressions.ContainsKey(ex.identifier)) {
				_expressions.Add(ex.identifier, ex.expression);
			}
		}

	}

	public static string GetExpression(string identifier)
	{
		if(string.IsNullOrEmpty(identifier))
			return "INVALID IDENTIFIER";

		if(_expressions == null || _expressions.Count <= 0)
			return "NO EXPRESSIONS WHERE FOUND";

		if(!_expressions.ContainsKey(identifier))
			return "IDENTIFIER [" + identifier + "] WAS NOT FOUND";

		return _expressions[identifier];
	}

	[System.Serializable]
	public class Expression
	{
		public string identifier;
		public string expression;
	}
}
