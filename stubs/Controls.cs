// Stand-in for the Silverlight 2 controls and animations (System.Windows.Controls,
// System.Windows.Media.Animation) that this module's XAML and code use. Nothing is drawn.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class RowDefinition : DependencyObject
    {
    }

    public class ColumnDefinition : DependencyObject
    {
    }

    public class Image : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : FrameworkElement
    {
        public event RoutedEventHandler Click;

        // The plug-in's side: the host clicks the button.
        public void PerformClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Media.Animation
{
    public enum ClockState
    {
        Active,
        Stopped
    }

    public class DoubleAnimation : DependencyObject
    {
    }

    public class Storyboard : DependencyObject
    {
        ClockState state = ClockState.Stopped;

        public List<DoubleAnimation> Children { get; } = new List<DoubleAnimation>();

        public void Begin()
        {
            // Begin only marks the storyboard Active and no timeline runs, so it stays Active
            // until Stop; Silverlight's ClockState also has Filling, which this stub lacks.
            state = ClockState.Active;
        }

        public void Stop()
        {
            state = ClockState.Stopped;
        }

        public ClockState GetCurrentState()
        {
            return state;
        }
    }
}
