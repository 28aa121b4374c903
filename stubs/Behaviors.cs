// Stand-in for Microsoft.Xaml.Behaviors (package Microsoft.Xaml.Behaviors.Wpf, not served here):
// behaviors attached to an element, and event triggers that hand an element's event, with its
// arguments, to a command. The collections are freezables held by attached properties, so the
// bindings of the actions resolve against the element's DataContext.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedElement => associatedObject;

        internal void Attach(DependencyObject element)
        {
            associatedObject = element;
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// On an element that is not a T this gives null in the stub, while the library's
        /// Behavior&lt;T&gt; throws InvalidOperationException when it is attached to such an
        /// element.
        /// </summary>
        protected T AssociatedObject => AssociatedElement as T;
    }

    public class InvokeCommandAction : Animatable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>When set, the event's arguments are the command's parameter.</summary>
        public bool PassEventArgsToCommand { get; set; }

        internal void Invoke(object eventArgs)
        {
            // The stub has no CommandParameter, so the parameter is only the event's arguments or
            // null, unlike the library's action, which passes its CommandParameter whenever one is
            // set.
            object parameter = PassEventArgsToCommand ? eventArgs : null;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new InvokeCommandAction();
        }
    }

    [ContentProperty(nameof(Actions))]
    public class EventTrigger : Animatable
    {
        public static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register(nameof(Actions), typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger));

        private DependencyObject source;
        private EventInfo eventInfo;
        private Delegate handler;

        public EventTrigger()
        {
            SetValue(ActionsProperty, new FreezableCollection<InvokeCommandAction>());
        }

        /// <summary>The name of the element's event that runs the actions.</summary>
        public string EventName { get; set; }

        public FreezableCollection<InvokeCommandAction> Actions => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty);

        internal void Attach(DependencyObject element)
        {
            source = element;
            // EventName is a plain property with no default here, so a trigger that names no event
            // fails in GetEvent with ArgumentNullException, unlike the library's EventTrigger,
            // whose EventName defaults to Loaded.
            eventInfo = element.GetType().GetEvent(EventName);
            if (eventInfo == null)
            {
                throw new ArgumentException($"{element.GetType().Name} has no event {EventName}.");
            }
            MethodInfo method = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            eventInfo.AddEventHandler(element, handler);
        }

        internal void Detach()
        {
            eventInfo?.RemoveEventHandler(source, handler);
            source = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (InvokeCommandAction action in Actions)
            {
                action.Invoke(e);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(FreezableCollection<Behavior>), typeof(Interaction));
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(FreezableCollection<EventTrigger>), typeof(Interaction));

        public static FreezableCollection<Behavior> GetBehaviors(DependencyObject element)
        {
            return GetCollection<Behavior>(element, BehaviorsProperty, (b, attach) => { if (attach) b.Attach(element); else b.Detach(); });
        }

        public static FreezableCollection<EventTrigger> GetTriggers(DependencyObject element)
        {
            return GetCollection<EventTrigger>(element, TriggersProperty, (t, attach) => { if (attach) t.Attach(element); else t.Detach(); });
        }

        /// <summary>
        /// Creates the element's collection on first use; each item is attached to the element when
        /// it is added and detached when it is removed.
        /// </summary>
        private static FreezableCollection<T> GetCollection<T>(DependencyObject element, DependencyProperty property, Action<T, bool> attach)
            where T : DependencyObject
        {
            var collection = (FreezableCollection<T>)element.GetValue(property);
            if (collection == null)
            {
                collection = new FreezableCollection<T>();
                ((INotifyCollectionChanged)collection).CollectionChanged += (sender, e) =>
                {
                    foreach (T item in e.OldItems ?? Array.Empty<T>())
                    {
                        attach(item, false);
                    }
                    foreach (T item in e.NewItems ?? Array.Empty<T>())
                    {
                        attach(item, true);
                    }
                };
                element.SetValue(property, collection);
            }
            return collection;
        }
    }
}
