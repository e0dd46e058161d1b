/*
 * Declares the callback signatures for messages, prompt buttons, award choices, dialog clicks and
 * button clicks.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Same signature as BaseController.OnMsgReceive.
/// </summary>
public delegate void MessageDelegate(MessageManager.Type type, object obj);

/// <summary>
/// Returning true keeps the prompt open.
/// </summary>
public delegate bool OnBtnSelectDlg();

public delegate void OnAwardSelectDlg(List<int> slts);

public delegate void OnDailogClickDlg();

public delegate void OnBtnClickDlg(Button btn);

public delegate void OnBtnClickPosDlg(int pos, Button btn);
