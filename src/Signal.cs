using System;

public class Signal {
	private Action handlers;

	public void Listen(Action handler) {
		handlers += handler;
	}

	public void Invoke() {
		if (handlers != null) handlers();
	}
}

public class Signal<T> {
	private Action<T> handlers;

	public void Listen(Action<T> handler) {
		handlers += handler;
	}

	public void Invoke(T value) {
		if (handlers != null) handlers(value);
	}
}

public class Signal<T1, T2> {
	private Action<T1, T2> handlers;

	public void Listen(Action<T1, T2> handler) {
		handlers += handler;
	}

	public void Invoke(T1 value1, T2 value2) {
		if (handlers != null) handlers(value1, value2);
	}
}
