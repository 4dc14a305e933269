/*
 * Binds a parameterless action to Windows Forms menu items and toolbar buttons. A Command holds
 * the action and an enabled flag, and each Commander subclass subscribes to the command's
 * EnableChanged event in the base constructor. The subclass copies the current flag to its control
 * and calls Execute when the control is clicked. The static Connect methods create a commander
 * without keeping a reference to it; it stays reachable through the delegates it registers on the
 * command and on the control.
 */
using System;
using System.Windows.Forms;

namespace TELLERIO.SELVEVIK.SolF1.Patterns
{
	public class Command
	{
		public delegate void Action();
		public delegate void EnableChangedEventHandler(object sender, EnableChangedEventArgs e);

		public class EnableChangedEventArgs : EventArgs
		{
			private bool m_isEnabled = false;
			public EnableChangedEventArgs(bool isEnabled)
			{
				m_isEnabled = isEnabled;
			}
			public bool IsEnabled
			{
				get { return m_isEnabled; }
			}
		}

		private Action m_action;
		private bool m_isEnabled = true;

		public virtual event EnableChangedEventHandler EnableChanged;

		public Command(Action action)
		{
			m_action = action;
		}

		public bool IsEnabled
		{
			get { return m_isEnabled; }
			set
			{
				// EnableChanged is raised only when the value actually changes, so setting the
				// same value twice notifies listeners once.
				if (m_isEnabled != value)
				{
					m_isEnabled = value;
					if (EnableChanged != null)
						EnableChanged(this, new EnableChangedEventArgs(IsEnabled));
				}
			}
		}

		public void Execute()
		{
			// Calls the action with no check, so a Command built with a null action throws here.
			m_action();
		}
	}

	public abstract class Commander
	{
		protected Command m_command;

		protected Commander(Command command)
		{
			m_command = command;
			m_command.EnableChanged += new Command.EnableChangedEventHandler(HandleEnableChangedEvent);
		}

		protected abstract void HandleEnableChangedEvent(object sender, Command.EnableChangedEventArgs e);
	}

	public class MenuItemCommander : Commander
	{
		private MenuItem m_item;

		protected MenuItemCommander(MenuItem item, Command command) : base(command)
		{
			m_item = item;
			// The state is copied once at connect time, because later changes reach the item only
			// through EnableChanged.
			m_item.Enabled = command.IsEnabled;
			m_item.Click += new EventHandler(HandleUIEvent);
		}

		protected override void HandleEnableChangedEvent(object sender, Command.EnableChangedEventArgs e)
		{
			m_item.Enabled = e.IsEnabled;
		}

		private void HandleUIEvent(object sender, EventArgs e)
		{
			m_command.Execute();
		}

		public static void Connect(MenuItem item, Command command)
		{
			new MenuItemCommander(item, command);
		}
	}

	public class ToolBarButtonCommander : Commander
	{
		private ToolBarButton m_button;

		protected ToolBarButtonCommander(ToolBarButton button, Command command) : base(command)
		{
			m_button = button;
			m_button.Enabled = command.IsEnabled;
			// Subscribes to the parent toolbar's ButtonClick, which fires for every button on that
			// toolbar. The button must already belong to a toolbar, since Parent is dereferenced
			// here.
			button.Parent.ButtonClick += new ToolBarButtonClickEventHandler(HandleUIEvent);
		}

		protected override void HandleEnableChangedEvent(object sender, Command.EnableChangedEventArgs e)
		{
			m_button.Enabled = e.IsEnabled;
		}

		private void HandleUIEvent(object sender, ToolBarButtonClickEventArgs e)
		{
			// Filters the shared toolbar event down to this commander's own button.
			if (m_button == e.Button)
				m_command.Execute();
		}

		public static void Connect(ToolBarButton button, Command command)
		{
			new ToolBarButtonCommander(button, command);
		}
	}
}
